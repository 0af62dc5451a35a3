/*
 * Carries the level-selection intro animation, world and level between scenes in static fields.
 * Setup writes them before the scene loads, and the instance properties read them. When
 * _useTestSetup is set on the scene's instance, Awake replaces them with the inspector test values
 * and can also reset saved progress.
 */
using UnityEngine;

public class LevelSelectionSetup : Singleton<LevelSelectionSetup> 
{
	public enum IntroAnimationType
	{
		None, 
		FadeFromBlack, 
		MoveUp
	}
	
	public bool _useTestSetup;
	
	public int _testLevelNum;
	public int _testWorldNum;

    public bool _resetProgress;
    public IntroAnimationType _testIntroAnimationType;
	
	/// <summary>
	/// Static so the values set before a scene change are still there for whichever instance reads
	/// them.
	/// </summary>
	private static IntroAnimationType _introAnimation;
	private static int _levelNum;
	private static int _worldNum;
	
	public IntroAnimationType IntroAnimation {
		get {
			return _introAnimation;
		}
	}
	
	public int LevelNum {
		get {
			return _levelNum;
		}
	}
	
	public int WorldNum {
		get {
			return _worldNum;
		}
	}
	
	public static void Setup(IntroAnimationType introAnimation, int worldNum, int levelNum)
	{
		_introAnimation = introAnimation;
		_levelNum = levelNum;
		_worldNum = worldNum;
	}

	void Awake()
	{
		if(_useTestSetup)
		{
            Debug.LogWarning("Using test setup");
			Setup(_testIntroAnimationType, _testWorldNum, _testLevelNum);
            
            if(_resetProgress)
            {
                PersistentSingleton<GameDataManager>.Instance.ResetProgress();
            }
		}
	}
}
