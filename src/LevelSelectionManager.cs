/*
 * Builds the horizontally scrolling level-selection screen. It creates one panel per level inside
 * a container sized so the first and last panels can sit centred. It fills each panel from static
 * and per-player level data and wires its buttons to start the level or show an unlock alert. Each
 * level's data exists twice: the real data and a "presented" copy of what the screen last showed.
 * On entry, the first level whose two copies differ is scrolled to and its changes are animated
 * step by step, each step writing the presented copy forward, and then newly unlocked levels are
 * animated. The event system stays off from Start until that sequence ends, and leaderboard data
 * is shown from cache for all panels at the end and loaded fresh for a page once it has stayed
 * current for 0.7 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class LevelSelectionManager : MonoBehaviour, IEventSystemHandler, ISubmitHandler, IMoveHandler
{
	[SerializeField]
	private RectTransform 			_container;
	[SerializeField]
	private GameObject          	_levelPanelPrefab;
	
	[SerializeField]
	private Animator 				_animator;
	[SerializeField]
	private GameObject				_eventSystem;
	
	[SerializeField]
	private ScrollController 		_scrollController;
	[SerializeField]
	private ScrollPagination		_scrollPagination;
	
	[SerializeField]
	private ChameleonCountController	_chameleonCountController;
	
	[SerializeField]
	private SimpleAlertController	_chameleonsCountAlert;
	
	[SerializeField]
	private SimpleAlertController	_needChameleonsToUnlockAlert;
	
	[SerializeField]
	private SimpleAlertController	_simpleUnlockAlert;
	
	/// <summary>
	/// Horizontal step between panel centres, also used as the page width for pagination and scroll
	/// positions.
	/// </summary>
	[SerializeField]
	private float 					_panelWidth = 400;
	/// <summary>
	/// Actual panel width; the part beyond _panelWidth is split evenly on both sides, so
	/// neighbouring panels overlap (460 against 400 gives 30 units each side).
	/// </summary>
	[SerializeField]
	private float					_panelContentWidth = 460;
	
	private GameDataManager			_gameDataManager;
	
	/// <summary>
	/// Indexed by level number, which is also the scroll page number.
	/// </summary>
	private LevelPanel[]			_levelPanels;
	
	private int						_worldNum;
	/// <summary>
	/// Read in Start from Worlds[0] of the static data; it sizes the container, the pagination and
	/// the panel array.
	/// </summary>
	private int						_numberOfLevels;
	
/////////////////////
// Unity functions //
/////////////////////

	void Awake()
	{
		// Enforce 60 FPS
		Application.targetFrameRate = 60;
		
		Check.Null(_container);
		Check.Null(_levelPanelPrefab);
		
		Check.Null(_animator);
		Check.Null(_eventSystem);
		
		Check.Null(_scrollController);
		Check.Null(_scrollPagination);
		
		Check.Null(_chameleonCountController);
		Check.Null(_chameleonsCountAlert);
		Check.Null(_needChameleonsToUnlockAlert);
		Check.Null(_simpleUnlockAlert);
		
		_gameDataManager = PersistentSingleton<GameDataManager>.Instance;
		
		PersistentSingleton<GooglePlayManager>.Instance.EnsureAuthentication();
	}
	
	IEnumerator Start()
	{
		// Input stays off until the content-update animation completes; its completion callback
		// turns it back on, and the back button in Update waits on it too.
		_eventSystem.SetActive(false);
		
		// WaitForSeconds below runs on scaled time, so the scale must be 1 for the intro delays to
		// last as written.
		Time.timeScale = 1;
		
		_worldNum = Singleton<LevelSelectionSetup>.Instance.WorldNum;
		_numberOfLevels = _gameDataManager.GameStaticData.Worlds[0].NumberOfLevels;
		
		// One step per level plus the viewport width minus one step, which gives half a viewport
		// of padding on each side; for example, 10 levels with step 400 and viewport 1200 give
		// 4000 + 1200 - 400 = 4800.
		float scrollingContentWidth = _numberOfLevels * _panelWidth + _scrollController.Width - _panelWidth;
		_container.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, scrollingContentWidth);
		
		_scrollPagination.Setup(_numberOfLevels, _panelWidth);
		
		// Panels must exist before SetUpPanels and before any code indexes _levelPanels.
		_levelPanels = CreatePanels(_numberOfLevels);
		SetUpPanels(_levelPanels);
		
		_scrollPagination.CurrentPageDidChangeEvent += HandleCurrentPageDidChangeEvent;
		
		// Starts from the presented objective total, so increments made while objectives pop show
		// as count changes.
		_chameleonCountController.Count = _gameDataManager.GameDynamicData.CurrentPlayerData.NumberOfPresentedCompletedObjectives;
		_chameleonCountController.ButtonPressedEvent += () => 
		{
			_chameleonsCountAlert.ShowAlert();
		};
		
		// Jumps without animation to the level chosen in LevelSelectionSetup.
		float posX = _scrollController.NormalizedHorizontalPosForPage(Singleton<LevelSelectionSetup>.Instance.LevelNum, _panelWidth);
		_scrollController.SetNormalizedPosition(new Vector2(posX, 0));
		
		// None matches no case and goes straight on; the other two fire their trigger and wait 0.3
		// s for the transition.
		switch (Singleton<LevelSelectionSetup>.Instance.IntroAnimation)
		{
			case LevelSelectionSetup.IntroAnimationType.MoveUp:
				
				_animator.SetTrigger("MoveUp");
				// Advances the animator a small step so the triggered state applies at once rather
				// than on its next update.
				_animator.Update(0.01f);
				
				PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
				
				yield return new WaitForSeconds(0.3f);
				break;
				
			case LevelSelectionSetup.IntroAnimationType.FadeFromBlack:
				
				_animator.SetTrigger("FadeFromBlack");
				_animator.Update(0.01f);
				
				yield return new WaitForSeconds(0.3f);
				break;
		}
		
		// Only when the whole update chain has finished is input restored and cached leaderboard
		// data loaded into every panel.
		ShowContentUpdateAnimation(() =>
        {
			_eventSystem.SetActive(true);
			
			RefreshGameCenterDataOnAllPanels(true);
        });
	}
	
	void OnDestroy()
	{
	}

/////////////////////
// Event Functions //
/////////////////////

	void HandleLocalPlayerDidAuthenticate()
	{
		// Uses the same 0.7 s settle delay as a page change, for the page current at sign-in.
		StartCoroutine(LoadLeaderboardDataForPanelIfPageDoNotChangeForAWhile(_scrollPagination.CurrentPage));
	}
	
	void HandleLocalPlayerDidUnauthenticate()
	{
	}

///////////////////////
// Private functions //
///////////////////////

	private LevelPanel[] CreatePanels(int numberOfPanels)
	{
		LevelPanel[] levelPanels = new LevelPanel[numberOfPanels];
		
		// paddingX centres the first panel in the viewport; contentPaddingX is how much wider a
		// panel is than its step.
		float paddingX = (_scrollController.Width - _panelWidth) / 2;
		float contentPaddingX = _panelContentWidth - _panelWidth;
		
		for(int i = 0; i <= numberOfPanels; i++)
		{
			if(i < numberOfPanels)
			{
				GameObject panel = Object.Instantiate(_levelPanelPrefab) as GameObject;
				RectTransform panelRectTransform = panel.GetComponent<RectTransform>();
				
				panelRectTransform.SetParent(_container, false);
				// Keeps child order equal to level order, so where panels overlap the later one is
				// drawn on top.
				panelRectTransform.SetAsLastSibling();
				
				// With viewport 1200, step 400 and content 460: paddingX is 400 and
				// contentPaddingX is 60, so panel 0 spans 370 to 830 and panel 1 spans 770 to
				// 1230.
				panelRectTransform.offsetMin = new Vector2(paddingX + i * _panelWidth - contentPaddingX * 0.5f, 0);
				panelRectTransform.offsetMax = new Vector2(paddingX + (i + 1) * _panelWidth + contentPaddingX * 0.5f, 0);
				
				levelPanels[i] = panel.GetComponent<LevelPanel>();
			}
		}
		
		return levelPanels;
	}
	
	private void RefreshGameCenterDataOnPanel(int pageNum, bool onlyFromCache)
	{
		LevelPanel 			levelPanel 				= _levelPanels[pageNum];
		LevelStaticData 	levelStaticData 		= PersistentSingleton<GameDataManager>.Instance.LevelStaticData(_worldNum, pageNum);
		LevelDynamicData 	levelDynamicData 		= PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(_worldNum, pageNum);
		
		// Only finished, non-tutorial levels load a leaderboard; other panels are left untouched.
		if(levelDynamicData.IsFinished && !levelStaticData.IsTutorial)
		{
			levelPanel.LoadLeaderboardData(levelStaticData.AndroidLeaderboardID, onlyFromCache);
		}
	}
	
	private void RefreshGameCenterDataOnAllPanels(bool onlyFromCache)
	{
		for(int i = 0; i < _levelPanels.Length; i++)
		{
			RefreshGameCenterDataOnPanel(i, onlyFromCache);
		}
	}
	
	private void SetUpPanels(LevelPanel[] levelPanels)
	{
		for (int i = 0; i < levelPanels.Length; i++) {
			
			// Time, and with it the medal, comes from the real data, while progress and objectives
			// come from the presented copy so their later change can be animated.
			LevelDynamicData capturedlevelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, i);
			LevelDynamicData capturedPresentedlevelDynamicData = _gameDataManager.PresentedLevelDynamicDataForCurrentPlayer(_worldNum, i);
			LevelStaticData capturedlevelStaticData = _gameDataManager.LevelStaticData(_worldNum, i);
			
			LevelPanel levelPanel = levelPanels [i];
			
			string 	localizedLevelName 	= HMLocalization.LocalizationManager.LocalizedString("LevelName" + capturedlevelStaticData.LevelID);
			bool	isTutorial 			= capturedlevelStaticData.IsTutorial;
			int		chameleonsToUnlock 	= capturedlevelStaticData.ChameleonsToUnlock;
			
			float 	progress 			= capturedPresentedlevelDynamicData.Progress;
			float	time				= capturedlevelDynamicData.Time;
			bool	objective0Completed	= capturedPresentedlevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins);
			bool	objective1Completed	= capturedPresentedlevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals);
			bool	objective2Completed	= capturedPresentedlevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch);
			Medal.MedalTypeEnum	medalType		= capturedlevelStaticData.MedalTypeForTime(time);
			
			// The panel displays the presented state, while the real state decides what its main
			// button does.
			LevelPanel.LevelStateEnum 	presentedLevelState	= LevelStateForData(true, _gameDataManager.GameDynamicData.CurrentPlayerData, _worldNum, i);
			LevelPanel.LevelStateEnum 	levelState	= LevelStateForData(false, _gameDataManager.GameDynamicData.CurrentPlayerData, _worldNum, i);
			
			levelPanel.SetInitialState(localizedLevelName, i, isTutorial, presentedLevelState, progress, time, objective0Completed, objective1Completed, objective2Completed, medalType, chameleonsToUnlock);
			
			// A per-iteration copy: the for variable is shared by all iterations, so a lambda that
			// captured it would see its final value.
			int capturedLevelNum = i;
			
			// Playable levels start the game; locked ones show the chameleon alert if they cost
			// chameleons, or the simple alert otherwise.
			levelPanel.MainButtonPressedEvent += () => 
			{
				if(levelState != LevelPanel.LevelStateEnum.Locked)
				{
					StartMainGameScene(capturedLevelNum);
				}
				else if(capturedlevelStaticData.ChameleonsToUnlock > 0)
				{
					_needChameleonsToUnlockAlert.ShowAlert();
				}
				else
				{
					_simpleUnlockAlert.ShowAlert();
				}
			};
			
			levelPanel.LeaderboardButtonPressedEvent += (string leaderboardID) =>
			{
				PlayGameServices.showLeaderboard(leaderboardID);
			};
		}
	}
	
	private void ShowContentUpdateAnimation(System.Action completion)
	{
		// Stays -1 when every level's real data equals its presented copy, in which case
		// completion runs at once.
		int changedLevelNum = -1;
		
		for(int i = 0; i < _numberOfLevels; i++)
		{
			LevelDynamicData presentedLevelDynamicData = _gameDataManager.PresentedLevelDynamicDataForCurrentPlayer(_worldNum, i);
			LevelDynamicData levelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, i);
			
			// Only the first differing level is animated here; the unlock search below then starts
			// from that level.
			if(!levelDynamicData.Equals(presentedLevelDynamicData))
			{
				changedLevelNum = i;
				break;
			}
		}
		
		if(changedLevelNum == -1)
		{
			if(completion != null)
			{
				completion();
			}
		}
		else
		{
			// Scroll to level changed
			float posX = _scrollController.NormalizedHorizontalPosForPage(changedLevelNum, _panelWidth);
			_scrollController.SetNormalizedPosition(new Vector2(posX, 0));
			
			// The data change is animated first and unlocks after it, because unlocking depends on
			// the finished counts the first step brings up to date.
			ShowAndUpdateLevelDataChange(changedLevelNum, () =>
            {
				ShowUnlock(changedLevelNum, () =>
                {
					if(completion != null)
					{
						completion();
					}
                });
            });
		}
	}
	
	/// <summary>
	/// Animates one level's difference between presented and real data one step at a time. Each
	/// branch writes part of the real data into the presented copy, plays one panel animation and
	/// calls itself again from that animation's callback, so both states are recomputed after every
	/// write. For example, if the presented copy is unfinished at 40% and the real data is finished
	/// with the coins objective, the first pass animates to full and finishes the level, the next
	/// pops objective 0, and the last finds nothing left and completes.
	/// </summary>
	private void ShowAndUpdateLevelDataChange(int levelNum, System.Action completion)
	{
		LevelPanel levelPanel = _levelPanels[levelNum];
		
		LevelDynamicData presentedLevelDynamicData = _gameDataManager.PresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum);
		LevelDynamicData levelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, levelNum);
		
		LevelStaticData 	levelStaticData 		= _gameDataManager.LevelStaticData(_worldNum, levelNum);
		
		LevelPanel.LevelStateEnum presentedLevelState = LevelStateForData(true, _gameDataManager.GameDynamicData.CurrentPlayerData, _worldNum, levelNum);
		LevelPanel.LevelStateEnum levelState = LevelStateForData(false, _gameDataManager.GameDynamicData.CurrentPlayerData, _worldNum, levelNum);
		
		// If progress changed
		if(	presentedLevelState == LevelPanel.LevelStateEnum.Unfinished &&
			levelState == LevelPanel.LevelStateEnum.Unfinished &&
			presentedLevelDynamicData.Progress != levelDynamicData.Progress)
		{
			// Update progress and restart function
			_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, 
                                                                          LevelDynamicData.LevelDynamicDataWithProgressAndFinished(presentedLevelDynamicData, levelDynamicData.Progress, levelDynamicData.IsFinished));
			
			levelPanel.AnimateProgressChange(levelDynamicData.Progress, () =>
            {
				ShowAndUpdateLevelDataChange(levelNum, completion);
            });
		}
		else if(presentedLevelState == LevelPanel.LevelStateEnum.Unfinished && levelState == LevelPanel.LevelStateEnum.Finished)
		{
			// Show finish / Finish tutorial and restart function
			_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, 
			                                    LevelDynamicData.LevelDynamicDataWithProgressAndFinished(presentedLevelDynamicData, levelDynamicData.Progress, levelDynamicData.IsFinished));
			
			levelPanel.AnimateProgressChange(1f, () =>
            {
				if(levelStaticData.IsTutorial)
				{
					levelPanel.AnimateFinishTutorial(() =>
                    {
						ShowAndUpdateLevelDataChange(levelNum, completion);
                    });
				}
				else
				{
					levelPanel.AnimateFinishLevel(() => 
                    {
						ShowAndUpdateLevelDataChange(levelNum, completion);
                    });
				}
            });
		}
		else if(presentedLevelState == LevelPanel.LevelStateEnum.Finished && levelState == LevelPanel.LevelStateEnum.Finished)
		{
			// Pop icons and restart function
			
			if(	!presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins) &&
			    levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins))
			{
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, LevelDynamicData.LevelDynamicDataWithCoinsObjective(presentedLevelDynamicData, true));
				
				// Read after the presented copy is written, so the count includes the objective
				// being popped.
				_chameleonCountController.Count = _gameDataManager.GameDynamicData.CurrentPlayerData.NumberOfPresentedCompletedObjectives;
				_chameleonCountController.ShowCountChange();
				
				levelPanel.PopObjective0(() => 
                {
					ShowAndUpdateLevelDataChange(levelNum, completion);
                });
			}
			else if(!presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals) &&
			        levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals))
			{
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, LevelDynamicData.LevelDynamicDataWithCrystalsObjective(presentedLevelDynamicData, true));

				_chameleonCountController.Count = _gameDataManager.GameDynamicData.CurrentPlayerData.NumberOfPresentedCompletedObjectives;
				_chameleonCountController.ShowCountChange();

				levelPanel.PopObjective1(() => 
                {
					ShowAndUpdateLevelDataChange(levelNum, completion);
                });
			}
			else if(!presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch) &&
			        levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch))
			{
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, LevelDynamicData.LevelDynamicDataWithNoColorSwitchObjective(presentedLevelDynamicData, true));
				
				_chameleonCountController.Count = _gameDataManager.GameDynamicData.CurrentPlayerData.NumberOfPresentedCompletedObjectives;
				_chameleonCountController.ShowCountChange();

				levelPanel.PopObjective2(() => 
                {
					ShowAndUpdateLevelDataChange(levelNum, completion);
                });
			}
			else
			{
				// Nothing left to pop, so the full real data is copied over and the chain ends.
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, levelDynamicData);
				
				if(completion != null)
				{
					completion();
				}
			}
		}
		else
		{
			// Update presented content with normal and exit function
			_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, levelDynamicData);
			
			if(completion != null)
			{
				completion();
			}
		}
	}
	
	private void ShowUnlock(int startSearchLevelNum, System.Action completion)
	{
		// Find locked level and unlock
		// If levelNum out of range exit function
		
		if(startSearchLevelNum >= _levelPanels.Length)
		{
			if(completion != null)
			{
				completion();
			}
		}
		else
		{
			// An unlock is due where the panel still shows Locked but the real state is
			// Unfinished.
			for(int i = startSearchLevelNum; i < _levelPanels.Length; i++)
			{
				LevelPanel.LevelStateEnum levelState = LevelStateForData(false, _gameDataManager.GameDynamicData.CurrentPlayerData, _worldNum, i);
				
				if(	_levelPanels[i].LevelState == LevelPanel.LevelStateEnum.Locked &&
				    levelState == LevelPanel.LevelStateEnum.Unfinished)
				{
					float posX = _scrollController.NormalizedHorizontalPosForPage(i, _panelWidth);
					// Scrolls over 0.4 s, plays the unlock, then resumes the search at the next
					// level, so several unlocks play in order.
					_scrollController.ScrollToNormalizedPosition(new Vector2(posX, 0), 0.4f, () =>
                    {
						_levelPanels[i].AnimateUnlock(() => 
                        {
							ShowUnlock(i + 1, completion);
                        });
                    });
					
					// Stops the loop here; the search goes on from the animation callbacks, and
					// completion runs once the search passes the last level.
					return;
				}
			}
			
			if(completion != null)
			{
				completion();
			}
		}
	}
	
	/// <summary>
	/// Returns Finished if the level is finished; otherwise Unfinished when the level number is at
	/// most the finished-level count and the completed-objective total covers its chameleon cost;
	/// otherwise Locked. The presented flag picks the presented or real versions of all three
	/// inputs. With 3 finished levels, level 3 can be played and level 4 cannot, and a level
	/// costing 5 chameleons stays locked while 4 objectives are done.
	/// </summary>
	private LevelPanel.LevelStateEnum LevelStateForData(bool presented, PlayerDynamicData playerDynamicData, int worldNum, int levelNum)
	{
		LevelStaticData levelStaticData = _gameDataManager.LevelStaticData(worldNum, levelNum);
		
		LevelDynamicData levelDynamicData = presented ? 
            playerDynamicData.WorldData(worldNum).PresentedLevelData(levelNum) : 
                playerDynamicData.WorldData(worldNum).LevelData(levelNum);
		
		int numberOfFinishedLevels = presented ? 
            playerDynamicData.WorldData(worldNum).NumberOfPresentedFinishedLevels : 
                playerDynamicData.WorldData(worldNum).NumberOfFinishedLevels;
		
		int numberOfCompletedObjectives = presented ? 
            playerDynamicData.NumberOfPresentedCompletedObjectives : 
                playerDynamicData.NumberOfCompletedObjectives;
		
		LevelPanel.LevelStateEnum levelPanelState = LevelPanel.LevelStateEnum.Locked;
		
		if(levelDynamicData.IsFinished)
		{
			levelPanelState = LevelPanel.LevelStateEnum.Finished;
		}
		else if(	levelNum <= numberOfFinishedLevels && 
		         	levelStaticData.ChameleonsToUnlock <= numberOfCompletedObjectives)
		{
			levelPanelState = LevelPanel.LevelStateEnum.Unfinished;
		}
		
		return levelPanelState;
	}
	
	/// <summary>
	/// Waits 0.7 s and loads from the network only if the same page is still current, so swiping
	/// past pages does not request each one.
	/// </summary>
	private IEnumerator LoadLeaderboardDataForPanelIfPageDoNotChangeForAWhile(int pageNum)
	{
		yield return new WaitForSeconds(0.7f);
		
		if(pageNum == _scrollPagination.CurrentPage)
		{
			RefreshGameCenterDataOnPanel(pageNum, false);
		}
	}
	
	private void StartMainGameScene(int levelNum)
	{
        PersistentSingleton<MusicManager>.Instance.FadeToNothing();
        
        // Input is turned off so no second press can start another transition.
        _eventSystem.SetActive(false);
        
		_animator.SetTrigger("FadeOut");
		
		// Gives the loader a 0.4 s minimum so the fade-out can play.
		PersistentSingleton<MainGameSceneLoader>.Instance.LoadMainGameScene(_worldNum, levelNum, 0.4f);
	}
	
	private void GoToMainMenu()
	{
		_eventSystem.SetActive(false);
        
        _animator.SetTrigger("MoveDown");
		
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		
		StartCoroutine(GameScenesManager.TransitionToScene("MainMenu", 0.4f));
	}

///////////////////////
// Event Function    //
///////////////////////

	void HandleCurrentPageDidChangeEvent (int pageNum)
	{
		StartCoroutine(LoadLeaderboardDataForPanelIfPageDoNotChangeForAWhile(pageNum));
	}

///////////////////////////////
// IMoveHandler implentation //
///////////////////////////////

	public void OnMove(AxisEventData eventData)
	{
		// Only left and right navigation change the page; other directions are ignored.
		if(eventData.moveDir == MoveDirection.Left)
		{
			_scrollPagination.ScrollToPreviousPage();
		}
		else if(eventData.moveDir == MoveDirection.Right)
		{
			_scrollPagination.ScrollToNextPage();
		}
	}

/////////////////////////////////
// ISubmitHandler implentation //
/////////////////////////////////
	
	public void OnSubmit(BaseEventData eventData)
	{
		// Goes through the panel's main button, so keyboard or gamepad submit follows the same
		// locked and unlocked rules as a tap.
		_levelPanels[_scrollPagination.CurrentPage].MainButtonPressed();
	}
	
////////////////////////////////
// UI Button Getures Handlers //
////////////////////////////////

	public void BackButtonPressed()
	{
		GoToMainMenu();
	}
	
	public void LeftButtonPressed()
	{
		_scrollPagination.ScrollToPreviousPage();
	}
	
	public void RightButtonPressed()
	{
		_scrollPagination.ScrollToNextPage();
	}
	
	public void GameCenterButtonPressed()
	{
		PlayGameServices.showAchievements();
	}

////////////////////////
// Moblie back button //
////////////////////////

	void Update()
	{
		// Back is input too, so it waits while the event system is off.
		if(Input.GetButtonDown("Cancel") && _eventSystem.activeSelf)
		{
			GoToMainMenu();
		}
	}
}
