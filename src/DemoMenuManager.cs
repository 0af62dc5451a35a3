/*
 * Demo menu where training or competition wipes saved progress and loads a main game level. On
 * start it enables the demo helper that fits the platform and shows a stored best time for world 0
 * level 7. Competition marks every world 0 level as fully done and then loads level 7 of world 0.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DemoMenuManager : MonoBehaviour {
  public enum DemoTypeEnum {
    Desktop,
    Mobile
  }

  #region Public Methods
  public void TrainingButtonPressed() {
    _animator.SetTrigger("FadeOut");

    PersistentSingleton<GameDataManager>.Instance.ResetProgress();

    MainGameSetup.Setup(0, 0);
    PersistentSingleton<MainGameSceneLoader>.Instance.LoadMainGameScene(0, 0, 0.4f);
  }

  public void CompetitionButtonPressed() {
    GameDataManager gameDataManager = PersistentSingleton<GameDataManager>.Instance;
    gameDataManager.ResetProgress();

    gameDataManager.GameDynamicData.CurrentPlayerData.SetSpeedUpPickupsHintWasShown();
    // Both the real and the presented records get finished, progress 1, all three objectives and a
    // time of 100.
    for (int i = 0; i < gameDataManager.GameStaticData.Worlds[0].Levels.Length; i++) {
      gameDataManager.SetLevelDynamicDataForCurrentPlayer(0, i, new LevelDynamicData(true, 1f, true, true, true, 100f));
      gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(0, i, new LevelDynamicData(true, 1f, true, true, true, 100f));
    }

    _animator.SetTrigger("FadeOut");

    MainGameSetup.Setup(0, 7);
    PersistentSingleton<MainGameSceneLoader>.Instance.LoadMainGameScene(0, 7, 0.4f);
  }
  #endregion
  #region MonoBehaviours
  private void Start() {
    if (_demoType == DemoTypeEnum.Desktop) {
      // Only one of the two reset helpers is created, chosen by the demo type set in the
      // inspector.
      PersistentSingleton<DemoManager>.TouchInstance();
    } else {
      PersistentSingleton<MobileDemoManager>.TouchInstance();
    }

    if (_hideCursor) {
      Cursor.visible = false;
      Cursor.lockState = CursorLockMode.Locked;
    }

    Application.targetFrameRate = 60;
    Time.timeScale = 1f;

    Check.Null(_animator);
    Check.Null(_prevBestTimeText);

    LevelDynamicData levelData = PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(0, 7);
    // A time of 100, as written by the competition setup, fails the 90 s test, so it never
    // replaces the stored best. The format gives two integer digits and three decimals, e.g. 7.5
    // becomes 07.500.
    if (levelData.IsFinished && levelData.Time < 90f) {
      _prevBestTimeText.text = "Previous Game \"Mind The Gap\" Level Best Time:\n" + String.Format("{0:00.000}", levelData.Time);
      PlayerPrefs.SetFloat(kPrevBestTimeKey, levelData.Time);
    } else if (PlayerPrefs.HasKey(kPrevBestTimeKey)) {
      _prevBestTimeText.text = "Previous Game \"Mind The Gap\" Level Best Time:\n" + String.Format("{0:00.000}", PlayerPrefs.GetFloat(kPrevBestTimeKey));
    } else {
      _prevBestTimeText.enabled = false;
    }
  }
  #endregion

  #region Private Variables
  [SerializeField]
  private Animator _animator;
  [SerializeField]
  private Text _prevBestTimeText;
  [SerializeField]
  private bool _hideCursor;
  [SerializeField]
  private DemoTypeEnum _demoType;

  private const string kPrevBestTimeKey = "PrevBestTime";
  #endregion
}
