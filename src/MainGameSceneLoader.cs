/*
 * Starts a level by recording its world and level in MainGameSetup, then either goes to the
 * HintMenu scene when a hint is due or loads the level's scene after the minimum delay. At most
 * one hint is shown, with speed-up pickups checked before late colour switch. The hint is marked
 * as shown before the transition, and its menu is given the level's scene name.
 */
using UnityEngine;

public class MainGameSceneLoader : PersistentSingleton<MainGameSceneLoader>
{
	public void LoadMainGameScene(int worldNum, int levelNum, float minTransitionDuration)
	{
		LevelStaticData levelStaticData = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
		
		MainGameSetup.Setup(worldNum, levelNum);
		
		if(HintsManager.ShouldShowSpeedUpPickupsHint(worldNum, levelNum))
		{
			HintsManager.SpeedUpPickupsHintWasShown();
			
			HintMenuSetup.Setup(HintsManager.HintsEnum.SpeedUpPickups, levelStaticData.SceneName);
			
			StartCoroutine(GameScenesManager.TransitionToScene("HintMenu", minTransitionDuration));
		}
		else if(HintsManager.ShouldShowLateColorSwitchHint(worldNum, levelNum))
		{
			HintsManager.LateColorSwitchHintWasShown();
			
			HintMenuSetup.Setup(HintsManager.HintsEnum.LateColorSwitch, levelStaticData.SceneName);
			
			StartCoroutine(GameScenesManager.TransitionToScene("HintMenu", minTransitionDuration));
		}
		else
		{
			StartCoroutine(GameScenesManager.LoadSceneAfterDelay(levelStaticData.SceneName, minTransitionDuration));
		}
	}
}
