/*
 * Carries the finished level's results into the level-complete scene through static properties.
 * Setup stores them before the scene loads, and LevelCompleteController reads them while
 * revealing. _isSet records whether Setup ran and is cleared when this component is destroyed, so
 * each visit needs a new Setup. With _useTestSetup, Awake replaces the statics with inspector
 * values and also writes the current player's saved data for that level.
 */
using UnityEngine;

public class LevelCompleteSetup : MonoBehaviour 
{
	/// <summary>
	/// When true, the public fields below are used instead of the values from Setup.
	/// </summary>
	public bool _useTestSetup;
	
	//------------------------------------------------
	// Test set
	//------------------------------------------------
	
	public int _worldNum;
	public int _levelNum;

	public float _time;

	public int _pickedCoinsCount;
	public int _totalCoins;
	public int _pickedCrystalsCount;
	public int _totalCrystals;
	
	[Header("New")] 
	
	public bool _newFinished;
	
	public float _newProgress;
	
	public bool _newCoinsObjective;
	public bool _newCrystalsObjective;
	public bool _newNoColorSwitchObjective;

	public float _newTime;

	[Header("Old")] 
	
	public bool _oldFinished;
	
	public float _oldProgress;
	
	public bool _oldCoinsObjective;
	public bool _oldCrystalsObjective;
	public bool _oldNoColorSwitchObjective;
	
	public float _oldTime;
	
	//------------------------------------------------
	// Static
	//------------------------------------------------

    public static LevelDynamicData	OldLevelDynamicData	{ get; private set; }
	
	public static int				WorldNum			{ get; private set; }
	public static int				LevelNum			{ get; private set; }
	public static float				Time				{ get; private set; }
	
	public static int				PickedCoinsCount	{ get; private set; }
	public static int				TotalCoins			{ get; private set; }
	public static int				PickedCrystalsCount	{ get; private set; }
	public static int				TotalCrystals		{ get; private set; }

	/// <summary>
	/// Static, so it survives scene loads until OnDestroy clears it.
	/// </summary>
	private static bool _isSet = false;
	
	//------------------------------------------------
	// Setup
	//------------------------------------------------
	
	public static void Setup(int worldNum, int levelNum, float time, int pickedCoinsCount, int totalCoins, int pickedCrystalsCount, int totalCrystals, LevelDynamicData oldLevelDynamicData)
	{
		WorldNum			= worldNum;
		LevelNum			= levelNum;
		Time				= time;

		PickedCoinsCount	= pickedCoinsCount;
		TotalCoins			= totalCoins;
		PickedCrystalsCount	= pickedCrystalsCount;
		TotalCrystals		= totalCrystals;

        OldLevelDynamicData	= oldLevelDynamicData;
		
		_isSet = true;
	}
	
	//------------------------------------------------
	// MonoBehaviour
	//------------------------------------------------
	
	void Awake()
	{
		// Unity runs Awake before any Start in a loaded scene, so these values are in place before
		// LevelCompleteController's Start reads them.
		if (_useTestSetup)
		{
			Debug.LogWarning("Using test setup");
			
			WorldNum			= _worldNum;
			LevelNum			= _levelNum;
			Time				= _time;

			PickedCoinsCount	= _pickedCoinsCount;
			TotalCoins			= _totalCoins;
			PickedCrystalsCount	= _pickedCrystalsCount;
			TotalCrystals		= _totalCrystals;

			// The "new" fields overwrite the player's stored data for this level, which the
			// controller reads as the current result.
			PersistentSingleton<GameDataManager>.Instance.SetLevelDynamicDataForCurrentPlayer(WorldNum, LevelNum, new LevelDynamicData(_newFinished, _newProgress, 
				_newCoinsObjective, _newCrystalsObjective, _newNoColorSwitchObjective, _newTime));
			
			OldLevelDynamicData	= new LevelDynamicData(_oldFinished, _oldProgress,
				_oldCoinsObjective, _oldCrystalsObjective, _oldNoColorSwitchObjective, _oldTime);
		}
		else if (!_isSet)
		{
			// This only warns; the statics keep their earlier or default values.
			Debug.LogWarning("LevelCompleteSetup is not set.");
		} 
	}
	
	void OnDestroy()
	{
		_isSet = false;
	}
}
