/*
 * Runs the level-complete screen. Start checks the serialized references, reports new achievements
 * and ensures Google Play authentication. It then starts one of two reveal coroutines, chosen by
 * whether the level is a tutorial. Both coroutines read the results LevelCompleteSetup stored
 * statically, compare the old level data saved before this run against the player's current data,
 * and drive the Animator through triggers and bools with timed waits. The normal path fills in
 * times, medals and objective circles, animates newly earned objectives, an unlock and a new
 * record, and may then load a leaderboard. Buttons and submit/cancel input either reload the same
 * level or return to level selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Prime31;

public class LevelCompleteController : MonoBehaviour,	ISubmitHandler, ICancelHandler 
{
	/// <summary>
	/// Index of the no-color-switch objective: the third entry in the objective arrays built in
	/// ShowLevelFinished and in _levelCompleteCircles.
	/// </summary>
	private const int kNoColorSwitchObjectiveIdx = 2;
	
	/// <summary>
	/// These delays are seconds passed to WaitForSeconds. _tutorialRevealDelay is used only by
	/// ShowTutorialFinished; the others only by ShowLevelFinished.
	/// </summary>
	[SerializeField]
	private float	_tutorialRevealDelay		= 1.1f;
	
	[SerializeField]
	private float	_objectivesRevealDelay		= 1.1f;
	
	[SerializeField]
	private float	_mainRevealDelay			= 0.5f;
	
	/// <summary>
	/// Waited after each newly earned objective drops, so three new objectives add 3 × 0.5 = 1.5 s
	/// with the default.
	/// </summary>
	[SerializeField]
	private float	_objectivesRevealInterval	= 0.5f;
	
	[SerializeField]
	private float	_objectiveUnlockInterval	= 1.0f;
	
	[SerializeField]
	private float	_leaderboardLoadDelay		= 2.0f;
	
	[SerializeField]
	private Animator _animator;
	
	[SerializeField]
	private ReplayThumbnailImage _replayThumbnailImage;
	
	[SerializeField]
	private Text _timeText;
	
	[SerializeField]
	private Text _differenceText;
	
	[SerializeField]
	private Text _levelNameText;
	
	[SerializeField]
	private Text _levelNumText;
	
	/// <summary>
	/// Checked in Start against LevelDynamicData.kNumberOfObjectives and indexed in objective
	/// order: coins, crystals, no color switch.
	/// </summary>
	[SerializeField]
	private LevelCompleteCircle[]	_levelCompleteCircles;
	
	[SerializeField]
	private GameObject _fireworksPS;
	
	[SerializeField]
	private Medal _medal;

	[SerializeField]
	private Text _yourBestTimeText;
	
	[SerializeField]
	private Medal _yourBestTimeMedal;
	
	[SerializeField]
	private GameObject _nextMedalGO;
	
	[SerializeField]
	private Text _nextMedalTimeText;
	
	[SerializeField]
	private Medal _nextMedalMedal;
	
	[SerializeField]
	private LevelCompleteLeaderboard _levelCompleteLeaderboard;
	
	[SerializeField]
	private SingleLongSoundPlayer	_fireworksSoundPlayer;
	
	[SerializeField]
	private SingleLongSoundPlayer	_finishedJingleSoundPlayer;
	
	private MenuSoundManager _menuSoundManager;

	/// <summary>
	/// Raised only on the non-tutorial path, just before the buttons are shown; the raise is
	/// skipped when nothing is subscribed.
	/// </summary>
	public event System.Action LevelCompleteControllerWillShowReplayThumbnailIfAvailableEvent;

	void Start()
	{
		Check.Null(_animator				);
		Check.Null(_replayThumbnailImage	);

		Check.Null(_timeText			);
		Check.Null(_differenceText	);
		Check.Null(_levelNameText		);
		Check.Null(_levelNumText		);
		Check.Null(_fireworksPS		);
		
		Check.Array(_levelCompleteCircles, LevelDynamicData.kNumberOfObjectives, false);
		
		Check.Null(_medal					);
		
		Check.Null(_yourBestTimeText		);
		Check.Null(_yourBestTimeMedal		);
		
		Check.Null(_nextMedalGO			);
		Check.Null(_nextMedalTimeText		);
		Check.Null(_nextMedalMedal		);
		
		Check.Null(_levelCompleteLeaderboard);
		
		Check.Null(_fireworksSoundPlayer		);
		Check.Null(_finishedJingleSoundPlayer	);
		_menuSoundManager = PersistentSingleton<MenuSoundManager>.Instance;
		Check.Null(_menuSoundManager			);
		
		// Fireworks start hidden; each reveal path turns them on only for its own success case.
		_fireworksPS.SetActive(false);
		
		int worldNum	= LevelCompleteSetup.WorldNum;
		int levelNum	= LevelCompleteSetup.LevelNum;
		
		LevelStaticData		levelStaticData	= PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
		
		AchievementsManager.CheckAndReportNewAchievements(PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData, PersistentSingleton<GameDataManager>.Instance.GameStaticData);
		PersistentSingleton<GooglePlayManager>.Instance.EnsureAuthentication();
		
		// Tutorials get the short reveal, with no time, medals, objectives or leaderboard.
		if (levelStaticData.IsTutorial)
		{
			StartCoroutine(ShowTutorialFinished());
		}
		else
		{
			StartCoroutine(ShowLevelFinished());
		}
	}
	
	private IEnumerator ShowTutorialFinished()
	{
		int worldNum	= LevelCompleteSetup.WorldNum;
		int levelNum	= LevelCompleteSetup.LevelNum;
		
		LevelDynamicData	oldLevelDynamicData	= LevelCompleteSetup.OldLevelDynamicData;
		
		LevelStaticData		levelStaticData			= PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);

		_animator.SetTrigger("StartSimple");
		// Steps the animator by 0.01 s so the StartSimple trigger is processed at once, as
		// ShowLevelFinished also does.
		_animator.Update(0.01f);

		_levelNameText.text	= HMLocalization.LocalizationManager.LocalizedString("LevelName" + levelStaticData.LevelID);
		// levelNum is zero-based, so level 0 is shown as "1".
		_levelNumText.text	= (levelNum + 1).ToString();
		
		yield return new WaitForSeconds(_tutorialRevealDelay);
		
		// Fireworks play only when the progress saved before this run was below 1.0.
		if (oldLevelDynamicData.Progress < 1.0f)
		{
			_fireworksPS.SetActive(true);
			_fireworksSoundPlayer.PlaySound();
		}

		_animator.SetTrigger("ShowButtons");
	}
	
	private IEnumerator ShowLevelFinished()
	{
		int worldNum	= LevelCompleteSetup.WorldNum;
		int levelNum	= LevelCompleteSetup.LevelNum;

		float	time				= LevelCompleteSetup.Time;
		int		totalCoins			= LevelCompleteSetup.TotalCoins;
		int		totalCrystals		= LevelCompleteSetup.TotalCrystals;
		int		pickedCoinsCount	= LevelCompleteSetup.PickedCoinsCount;
		int		pickedCrystalsCount	= LevelCompleteSetup.PickedCrystalsCount;
		
		LevelStaticData		levelStaticData		= PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
		LevelDynamicData	levelDynamicData	= PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(worldNum, levelNum);
		LevelDynamicData	oldLevelDynamicData	= LevelCompleteSetup.OldLevelDynamicData;

		// True when the level was never finished before, or when the old best is slower. For
		// example, an old best of 42.5 and a time of 40.1 gives true, while an equal time gives
		// false. Tutorials never count.
		bool newRecord = (oldLevelDynamicData.Time > time || !oldLevelDynamicData.IsFinished) && !levelStaticData.IsTutorial;
		
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("LEVEL_NUMBER", levelNum.ToString());
        FlurryAnalytics.logEvent("LEVEL_FINISHED", flurryParams, false);

		_animator.SetTrigger("StartNormal");
		_animator.Update(0.01f);  // It does not get called from SetTrigger
		
		// --- Objectives
		
		bool[] oldObjectives = 
		{
			oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins),
			oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals),
			oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch),
		};
		
		// Only objectives that were false in the old data and are true now. These get the drop
		// animation below; objectives held before are shown instantly instead.
		bool[] newObjectives = 
		{
			!oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins) && levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins),
			!oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals) && levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals),
			!oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch) && levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch),
		};

		// The rich-text size tag renders the total smaller, e.g. "7<size=30> / 10</size>". The
		// no-color-switch circle has no count, so it gets an empty text.
		string[] objectiveProgressTexts =
		{
			string.Format("{0}<size=30> / {1}</size>", pickedCoinsCount, totalCoins),
			string.Format("{0}<size=30> / {1}</size>", pickedCrystalsCount, totalCrystals),
			string.Empty,
		};
		
		// --- Medals
		
		_timeText.text		= TimeStringFromTime(time);
  		// The difference is this time minus the old best, so a faster run is negative: 40.1 − 42.5
  		// = −2.4 shows "(-0:02.400)", and a slower run gets a "+". It is shown only if the level
  		// was finished before.
  		_differenceText.text= oldLevelDynamicData.IsFinished ? string.Format("({0})", TimeStringFromTime(time - oldLevelDynamicData.Time, true)) : string.Empty;
		_levelNameText.text	= HMLocalization.LocalizationManager.LocalizedString("LevelName" + levelStaticData.LevelID);
		_levelNumText.text	= (levelNum + 1).ToString();
		
		_medal.MedalType	= levelStaticData.MedalTypeForTime(time);

		// The best time comes from the current data, so it differs from _timeText when this run
		// was not a record.
		_yourBestTimeText.text	= TimeStringFromTime(levelDynamicData.Time);
		_yourBestTimeMedal.MedalType = levelStaticData.MedalTypeForTime(levelDynamicData.Time);

		// Set lock state
		if (!oldLevelDynamicData.CanCompleteNoColorSwitchObjective)
		{
			// The lock is shown when the old data could not complete this objective; the unlock
			// step below removes it if the current data now can.
			_levelCompleteCircles[kNoColorSwitchObjectiveIdx].ShowLock();
		}

		// Next medal
		float nextMedalTime	= levelStaticData.NextMedalTimeForTime(levelDynamicData.Time);
		
		// A next-medal time of 0.1 or less hides the whole next-medal group.
		if (nextMedalTime > 0.1f)
		{
			_nextMedalTimeText.text = TimeStringFromTime(nextMedalTime);
			_nextMedalMedal.MedalType	= levelStaticData.MedalTypeForTime(nextMedalTime);
		}
		else
		{
			_nextMedalGO.SetActive(false);
		}

		// Set current state
		for (int i = 0; i < oldObjectives.Length; i++)
		{
			// Objectives held before this run appear at once. All others, including newly earned
			// ones, show progress text until their drop plays.
			if (oldObjectives[i])
			{
				_levelCompleteCircles[i].ShowChameleonInstantly();
			}
			else
			{
				_levelCompleteCircles[i].ShowProgressText(objectiveProgressTexts[i]);
			}
		}
		
		yield return new WaitForSeconds(_mainRevealDelay);

		_animator.SetBool("ShowObjectives", true);

		// Animate new
		yield return new WaitForSeconds(_objectivesRevealDelay);
		
		// Sound, drop and interval happen only for newly earned objectives, so objectives that
		// were skipped add no delay. The sound is chosen by the objective index.
		for (int i = 0; i < newObjectives.Length; i++)
		{
			if (newObjectives[i])
			{
				_menuSoundManager.PlayObjectiveSound(i);
				_levelCompleteCircles[i].ShowChameleonDrop();
				
				yield return new WaitForSeconds(_objectivesRevealInterval);
			}
		}

		// Unlock
		if (!oldLevelDynamicData.CanCompleteNoColorSwitchObjective && levelDynamicData.CanCompleteNoColorSwitchObjective)
		{
			// Runs after the drops, so the unlock follows any newly earned objectives.
			_menuSoundManager.PlayUnlockLock();
			_levelCompleteCircles[kNoColorSwitchObjectiveIdx].Unlock();
			yield return new WaitForSeconds(_objectiveUnlockInterval);
		}

		// New record
		if (newRecord)
		{
			_animator.SetTrigger("NewBestTime");
			_fireworksPS.SetActive(true);
			_fireworksSoundPlayer.PlaySound();
		}
		
		if (LevelCompleteControllerWillShowReplayThumbnailIfAvailableEvent != null)
		{
			LevelCompleteControllerWillShowReplayThumbnailIfAvailableEvent();
		}

		_animator.SetTrigger("ShowButtons");
		
		// --- Leaderboard
		
		if (oldLevelDynamicData.AllObjectivesCompleted)
		{
			// The leaderboard appears only if all objectives were already complete before this
			// run. A run that completes the last objective does not show it.
			yield return new WaitForSeconds(_leaderboardLoadDelay);

			_animator.SetBool("ShowLeaderboardLoading", true);

			// false asks for data that is not limited to the cache.
			_levelCompleteLeaderboard.LoadLeaderboardData(levelStaticData.AndroidLeaderboardID, false, (bool success) => 
			{
				// The callback may arrive after this component is destroyed (e.g. after leaving
				// the scene); Unity's null comparison catches that.
				if (this != null)
				{
					_animator.SetBool("ShowLeaderboardLoading", false);

					if (success)
					{
						// On failure only the loading indicator is hidden, and the objectives stay
						// visible.
						_animator.SetBool("ShowObjectives", false);
						_animator.SetTrigger("ShowLeaderboard");
					}
				}
			});
		}
	}
  
	/// <summary>
	/// Formats the absolute value as m:ss.mmm, with the sign taken from the original value.
	/// </summary>
	private string TimeStringFromTime(float time, bool showPlusSign = false)
	{
		var t = Mathf.Abs(time);
		
		var minutes = Mathf.FloorToInt(t)/60;
		var seconds = Mathf.FloorToInt(t)%60;
		var milliSeconds = Mathf.RoundToInt((t - Mathf.Floor(t)) *1e3f);

		// Rounding can reach 1000 ms, which carries upward. For example, 75.9996 gives 1:15 and
		// 1000 ms, which becomes 1:16.000.
		if (milliSeconds >= 1000)
		{
			milliSeconds = 0;
			seconds++;
			if (seconds >= 60)
			{
				seconds = 0;
				minutes++;
			}
		}

		// A negative value always gets "-", whatever showPlusSign says.
		if (time < 0f)
		{
			return string.Format("-{0}:{1:00}.{2:000}", minutes, seconds, milliSeconds);
		}

		// With showPlusSign a zero difference also gets "+", e.g. "+0:00.000".
		return string.Format("{0}{1}:{2:00}.{3:000}", showPlusSign ? "+" : string.Empty, minutes, seconds, milliSeconds);
	}
	
	//------------------------------------------------
	// Buttons
	//------------------------------------------------

	private void StartLastPlayedLevel()
	{
		// Sounds are stopped before the same level reloads with the stored world and level
		// numbers.
		_fireworksSoundPlayer.StopSound();
		_finishedJingleSoundPlayer.StopSound();

		_fireworksPS.SetActive(false);
		_animator.SetTrigger("FadeOut");
		PersistentSingleton<MainGameSceneLoader>.Instance.LoadMainGameScene(LevelCompleteSetup.WorldNum, LevelCompleteSetup.LevelNum, 0.7f);
	}
	
	private void GoToLevelSelectionMenu()
	{
		_fireworksSoundPlayer.StopSound();
		_finishedJingleSoundPlayer.StopSound();

		_animator.SetTrigger("MoveDown");
		// Tells level selection to play its MoveUp intro focused on this world and level before
		// the transition starts.
		LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.MoveUp, LevelCompleteSetup.WorldNum, LevelCompleteSetup.LevelNum);
		StartCoroutine(GameScenesManager.TransitionToScene("LevelSelection", 0.4f));
	}

    public void RestartButtonPressed()
	{
		StartLastPlayedLevel();
	}

    public void ContinueButtonPressed()
	{
		GoToLevelSelectionMenu();
    }
	
	public void ReplayThumbnailButtonPressed()
	{
		
	}

    //------------------------------------------------
    // OnCancel
    //------------------------------------------------
	
	public void OnCancel(BaseEventData eventData)
	{
		// Cancel restarts the level, just like the restart button.
		StartLastPlayedLevel();
	}
	
    //------------------------------------------------
    // OnSubmit
    //------------------------------------------------
	
	public void OnSubmit(BaseEventData eventData)
	{
		// Submit goes to level selection, just like the continue button.
		GoToLevelSelectionMenu();
	}
}
