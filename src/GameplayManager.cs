using UnityEngine;
using System;

/// <summary>
/// Runs the level: starts it, counts its time, pauses and resumes it, shows tutorial screens and
/// bonuses, and ends it on death (the level again) or at the finish (level complete), keeping the
/// result in the player's data.
/// </summary>
public class GameplayManager : MonoBehaviour {

	//------------------------------------------------//

	public event Action<GameStateEnum> GameStateDidChangeEvent;

	//------------------------------------------------//

	public enum GameStateEnum {
		Undefined = 0,
		Playing,
		Paused,
		Finished,
		OutTransition
	}

	/// <summary>
	/// Setting the current state again raises nothing.
	/// </summary>
	public GameStateEnum GameState {
		get { return _gameState; }
		private set {
			if (_gameState == value) return;
			_gameState = value;
			_gameStateChangeFrame = Time.frameCount;
			if (GameStateDidChangeEvent != null)
				GameStateDidChangeEvent (value);
		}
	}

	//------------------------------------------------//
	//                   INTERNAL                     //
	//------------------------------------------------//

	public PauseMenuManager _pauseMenuManager;
	public DeathEffect _deathEffect;
	public FinishEffect _finishEffect;
	public BonusIndicatorManager _bonusIndicatorManager;

	public float _deathEffectDuration = 1f;

	private const float kTransitionDuration = 0.4f;
	private const string kLateColorSwitchBonusText = "Late switch";

	private GameStateEnum _gameState;
	private int _gameStateChangeFrame;
	private int _worldNum;
	private int _levelNum;
	private LevelDynamicData _oldLevelDynamicData;
	private PlayerController _playerController;
	private HUDTopBar _HUDTopBar;
	private TimeManager _timeManager;
	private GameControlsManager _gameControlsManager;
	private float _elapsedTime;
	private float _startPosX;
	private float _finishPosX;
	private float _timeScaleBeforeStop;
	private string _tutorialScreenID;

	private void Awake () {
		#region Null Checks
		Check.Null (_pauseMenuManager);
		Check.Null (_deathEffect);
		Check.Null (_finishEffect);
		Check.Null (_bonusIndicatorManager);
		#endregion
		_pauseMenuManager.ContinueButtonPressedEvent += HandleContinueButtonPressedEvent;
		_pauseMenuManager.RestartButtonPressedEvent += HandleRestartButtonPressedEvent;
		_pauseMenuManager.HomeButtonPressedEvent += HandleHomeButtonPressedEvent;
	}

	private void Start () {
		_worldNum = MainGameSetup.WorldNum;
		_levelNum = MainGameSetup.LevelNum;
		var gameDataManager = PersistentSingleton<GameDataManager>.Instance;
		gameDataManager.SetLastPlayedLevelForCurrentPlayer (_worldNum, _levelNum);
		_oldLevelDynamicData = gameDataManager.LevelDynamicDataForCurrentPlayer (_worldNum, _levelNum);
		Singleton<SpeedUpPickupManager>.Instance.NumberOfFinishedObjectives = _oldLevelDynamicData.NumberOfCompletedObjectives;
		if (_oldLevelDynamicData.CanCompleteNoColorSwitchObjective)
			Singleton<PlatformLockManager>.Instance.UnlockAllPlatforms ();

		_playerController = Singleton<MainGameParts>.Instance._playerController;
		_playerController.PlayerDidHitDeadlyElementEvent += HandlePlayerDidHitDeadlyElementEvent;
		_playerController.PlayerDidPerformLateColorSwitchBoostEvent += HandlePlayerDidPerformLateColorSwitchBoostEvent;
		var levelFinish = Singleton<EnvironmentManager>.Instance._levelFinish;
		levelFinish.PlayerDidEnterFinishEvent += HandlePlayerDidEnterFinishEvent;
		Singleton<TutorialTriggerManager>.Instance.TutorialTriggerWasHitByPlayerEvent += HandleTutorialTriggerWasHitByPlayerEvent;
		_HUDTopBar = Singleton<CoreManagers>.Instance._HUDManager._HUDTopBar;
		_timeManager = Singleton<TimeManager>.Instance;
		_gameControlsManager = Singleton<GameControlsManager>.Instance;

		// Progress on death is the share of the way from here to the finish.
		_startPosX = _playerController.transform.position.x;
		_finishPosX = levelFinish.transform.position.x;

		// The level may be entered from a paused game.
		_timeManager.ResetGameTimeScale ();
		_HUDTopBar.ElapsedTime = 0;
		_playerController.PlayerState = PlayerController.PlayerStateEnum.Playing;
		GameState = GameStateEnum.Playing;
	}

	private void Update () {
		if (IsPlaying) {
			// Game time: slowed by tutorial regions, stopped while paused.
			_elapsedTime += Time.deltaTime;
			_HUDTopBar.ElapsedTime = _elapsedTime;
		}
	}

	private void LateUpdate () {
		// Checked after every Update, so the pause menu does not count the press that opens it,
		// and a press that closed the menu earlier in this frame does not open it again.
		if (Input.GetButtonDown ("Cancel") && _gameStateChangeFrame != Time.frameCount)
			Pause ();
	}

	//------------------------------------------------//

	public void PauseButtonPressed () {
		Pause ();
	}

	private bool IsPlaying {
		get { return _gameState == GameStateEnum.Playing && _playerController.PlayerState == PlayerController.PlayerStateEnum.Playing; }
	}

	private void Pause () {
		if (!IsPlaying) return;
		StopGame ();
		var coinManager = Singleton<CoinManager>.Instance;
		var crystalManager = Singleton<CrystalManager>.Instance;
		_pauseMenuManager.ShowMenu (_worldNum, _levelNum, coinManager.NumberOfPickedCoins, coinManager.NumberOfCoins, crystalManager.NumberOfPickedCrystals, crystalManager.NumberOfCrystals);
	}

	/// <summary>
	/// Stops time and the controls; ResumeGame gives back the time scale from before.
	/// </summary>
	private void StopGame () {
		_timeScaleBeforeStop = _timeManager.GameTimeScale;
		_timeManager.GameTimeScale = 0;
		_gameControlsManager.enabled = false;
		GameState = GameStateEnum.Paused;
	}

	private void ResumeGame () {
		_timeManager.GameTimeScale = _timeScaleBeforeStop;
		_gameControlsManager.enabled = true;
		GameState = GameStateEnum.Playing;
	}

	private void HandleContinueButtonPressedEvent () {
		_pauseMenuManager.HideMenu ();
		ResumeGame ();
	}

	/// <summary>
	/// Leaves while time is still stopped; the next level scene starts it again.
	/// </summary>
	private void HandleRestartButtonPressedEvent () {
		if (_gameState != GameStateEnum.Paused) return;
		GameState = GameStateEnum.OutTransition;
		PersistentSingleton<MainGameSceneLoader>.Instance.LoadMainGameScene (_worldNum, _levelNum, kTransitionDuration);
	}

	private void HandleHomeButtonPressedEvent () {
		if (_gameState != GameStateEnum.Paused) return;
		GameState = GameStateEnum.OutTransition;
		LevelSelectionSetup.Setup (LevelSelectionSetup.IntroAnimationType.FadeFromBlack, _worldNum, _levelNum);
		StartCoroutine (GameScenesManager.TransitionToScene ("LevelSelection", kTransitionDuration));
	}

	private void HandlePlayerDidHitDeadlyElementEvent (PlayerController playerController) {
		if (!IsPlaying) return;
		_playerController.PlayerState = PlayerController.PlayerStateEnum.Dead;
		float progress = Mathf.Clamp01 ((_playerController.transform.position.x - _startPosX) / (_finishPosX - _startPosX));
		var levelDynamicData = new LevelDynamicData (false, progress, false, false, false, 0);
		PersistentSingleton<GameDataManager>.Instance.SetLevelDynamicDataForCurrentPlayer (_worldNum, _levelNum, GameDataManager.MergeLevelDynamicData (_oldLevelDynamicData, levelDynamicData));
		_deathEffect.Present (_deathEffectDuration, true, () => {
			PersistentSingleton<MainGameSceneLoader>.Instance.LoadMainGameScene (_worldNum, _levelNum, 0);
		});
	}

	private void HandlePlayerDidEnterFinishEvent () {
		if (!IsPlaying) return;
		_playerController.PlayerState = PlayerController.PlayerStateEnum.Finished;
		var coinManager = Singleton<CoinManager>.Instance;
		var crystalManager = Singleton<CrystalManager>.Instance;
		var gameDataManager = PersistentSingleton<GameDataManager>.Instance;
		// Tutorials have no objectives. Without a colour switch counts only when the saved data
		// already allows it.
		var levelStaticData = gameDataManager.LevelStaticData (_worldNum, _levelNum);
		bool objectives = !levelStaticData.IsTutorial;
		bool noColorSwitch = objectives && _oldLevelDynamicData.CanCompleteNoColorSwitchObjective && !_playerController.ColorSwitchWasUsed;
		var levelDynamicData = new LevelDynamicData (true, 1f, objectives && coinManager.AllCoinsPicked, objectives && crystalManager.AllCrystalsPicked, noColorSwitch, _elapsedTime);
		gameDataManager.SetLevelDynamicDataForCurrentPlayer (_worldNum, _levelNum, GameDataManager.MergeLevelDynamicData (_oldLevelDynamicData, levelDynamicData));
		LevelCompleteSetup.Setup (_worldNum, _levelNum, _elapsedTime, coinManager.NumberOfPickedCoins, coinManager.NumberOfCoins, crystalManager.NumberOfPickedCrystals, crystalManager.NumberOfCrystals, _oldLevelDynamicData);
		// Scores are times in milliseconds.
		PersistentSingleton<LeaderboardsManager>.Instance.ReportScore (levelStaticData.AndroidLeaderboardID, Mathf.RoundToInt (_elapsedTime * 1000));
		GameState = GameStateEnum.Finished;
		_finishEffect.Present (() => {
			GameState = GameStateEnum.OutTransition;
			StartCoroutine (GameScenesManager.TransitionToScene ("LevelComplete", 0));
		});
	}

	/// <summary>
	/// The game stays stopped until the screen's close button.
	/// </summary>
	private void HandleTutorialTriggerWasHitByPlayerEvent (TutorialTrigger tutorialTrigger) {
		if (!IsPlaying) return;
		_tutorialScreenID = tutorialTrigger._ID;
		StopGame ();
		Singleton<TutorialScreenManager>.Instance.PresentTutorialScreenWithID (_tutorialScreenID, HandleTutorialScreenCloseButtonPressed);
	}

	private void HandleTutorialScreenCloseButtonPressed () {
		// The manager calls this on every press of the close button.
		if (_tutorialScreenID == null) return;
		Singleton<TutorialScreenManager>.Instance.HideTutorialScreenWithID (_tutorialScreenID);
		_tutorialScreenID = null;
		ResumeGame ();
	}

	private void HandlePlayerDidPerformLateColorSwitchBoostEvent () {
		_bonusIndicatorManager.ShowBonus (kLateColorSwitchBonusText, Color.white);
	}
}
