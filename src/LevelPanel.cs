/*
 * A level-selection card that shows one level's name, number, time, progress ring, medal, lock
 * state and up to three leaderboard entries, and that shrinks, drops and fades its background as
 * it moves away from the horizontal centre of the main camera's view. SetInitialState fills every
 * display at once and starts the animator. The Animate and Pop methods each store a single
 * completion callback, which runs when TransitionDidFinish is called, either by the progress and
 * time coroutines or by an outside caller. Leaderboard results arrive asynchronously, are kept as
 * text for both scopes, and RefreshLeaderboardTexts shows whichever set matches the scope in
 * LocalSettings.
 */
using UnityEngine;
using UnityEngine.UI;
using ExtensionMethods;

public class LevelPanel : MonoBehaviour {
	#region Editor fields
	[SerializeField] Animator _levelStateAnimator;
	[SerializeField] Text _timeText;
	[SerializeField] Text _levelNameText;
	[SerializeField] Text _levelNumberText;
	[SerializeField] GameObject _tutorialIndicator;
	[SerializeField] Text _leaderboardNamesText;
	[SerializeField] Text _leaderboardTimesText;
	[SerializeField] GameObject _chameleonLock;
	[SerializeField] GameObject _lockHole;
	[SerializeField] Text _chameleonLockText;
	[SerializeField] Button _friendsButton;
	[SerializeField] Button _everyoneButton;
	[SerializeField] CanvasGroup _leaderboardCanvasGroup;
	[SerializeField] Image _progressCircleImage;
	[SerializeField] Button _button;
	[SerializeField] Medal _medal;
	[SerializeField] GameObject[] _contentObjects;
	[SerializeField] CanvasGroup _backgroundCanvasGroup;
	/// <summary>
	/// Scale at a viewport edge; Update blends from this to 1 at the centre.
	/// </summary>
	[SerializeField] float _cornerScale = 0.8f;
	/// <summary>
	/// Upward local offset at a viewport edge, blended to 0 at the centre.
	/// </summary>
	[SerializeField] float _cornerOffset = 80f;
	#endregion

	#region Public types
	public event System.Action MainButtonPressedEvent;
	public event System.Action<string> LeaderboardButtonPressedEvent;
	public enum LevelStateEnum {
		Locked,
		Unfinished,
		Finished
	}
	#endregion

	#region Public properties
	public LevelStateEnum LevelState { get { return _levelState; } }
	#endregion

	#region Private fields
	float _progress;
	float _levelTime;
	LevelStateEnum _levelState;
	Vector3 _startLocalPos;
	Camera _mainCamera;
	bool _outOfBounds;
	string _leaderboardID;
	/// <summary>
	/// Starts below any possible t, which lies in [0, 1], so the first Update always applies the
	/// layout.
	/// </summary>
	float _prevT = float.MinValue;
	/// <summary>
	/// Newline-separated display text per scope, null until a load succeeds.
	/// </summary>
	string _friendsLeaderboardNames;
	string _friendsLeaderboardScores;
	string _everyoneLeaderboardNames;
	string _everyoneLeaderboardScores;
	MenuSoundManager _menuSoundManager;
	/// <summary>
	/// Single slot for the pending transition's callback; a newer transition overwrites it, and the
	/// older callback then never runs.
	/// </summary>
	System.Action _completion;
	#endregion

	#region Private properties
	float Progress {
		get { return _progress; }
		set {
			_progress = value;
			_progressCircleImage.fillAmount = value;
		}
	}

	/// <summary>
	/// Shows the time as m:ss.mmm with a leading minus for negatives, e.g. -75.25 gives
	/// "-1:15.250".
	/// </summary>
	float LevelTime {
		get { return _levelTime; }
		set {
			_levelTime = value;
			// Splitting the absolute value keeps minutes and seconds positive; the sign is added
			// back only in the format.
			float positiveLevelTime = Mathf.Abs(_levelTime);
			var minutes = Mathf.FloorToInt(positiveLevelTime) / 60;
			var seconds = Mathf.FloorToInt(positiveLevelTime) % 60;
			// Milliseconds are rounded; 1000 carries into seconds and minutes, e.g. 59.9996 shows
			// "1:00.000".
			var milliseconds = Mathf.RoundToInt((positiveLevelTime - Mathf.Floor(positiveLevelTime)) * 1000);
			if(milliseconds >= 1000) {
				milliseconds = 0;
				seconds++;
				if(seconds >= 60) {
					seconds = 0;
					minutes++;
				}
			}
			_timeText.text = string.Format("{0}{1}:{2:00}.{3:000}", _levelTime < 0 ? "-" : string.Empty, minutes, seconds, milliseconds);
		}
	}
	#endregion

	void Awake () {
		Check.Null(_levelStateAnimator);
		Check.Null(_timeText);
		Check.Null(_tutorialIndicator);
		Check.Null(_button);
		Check.Null(_progressCircleImage);
		Check.Null(_medal);
		Check.Null(_backgroundCanvasGroup);
		Check.Null(_levelNameText);
		Check.Null(_levelNumberText);
		Check.Null(_leaderboardNamesText);
		Check.Null(_leaderboardTimesText);
		Check.Null(_lockHole);
		Check.Null(_chameleonLock);
		Check.Null(_chameleonLockText);
		Check.Null(_everyoneButton);
		Check.Null(_friendsButton);
		Check.Null(_leaderboardCanvasGroup);
		Check.Array(_contentObjects, 1, true);

		_menuSoundManager = PersistentSingleton<MenuSoundManager>.Instance;
		Check.Null(_menuSoundManager);
		_mainCamera = Camera.main;
		// Sets the scope buttons' tints before any leaderboard data has loaded.
		RefreshLeaderboardTexts();
	}

	void Start () {
		// Update positions the panel relative to this base, which is captured before any yOffset
		// is added.
		_startLocalPos = transform.localPosition;
		// Clears the texts that RefreshLeaderboardTexts in Awake set from still-null strings.
		_leaderboardNamesText.text = string.Empty;
		_leaderboardTimesText.text = string.Empty;
		// Removed again in OnDestroy so a destroyed panel is not called.
		LocalSettings.LevelSelelectionLeaderboardScopeHasChangedEvent += HandleLevelSelelectionLeaderboardScopeHasChangedEvent;
	}

	void OnDestroy () {
		LocalSettings.LevelSelelectionLeaderboardScopeHasChangedEvent -= HandleLevelSelelectionLeaderboardScopeHasChangedEvent;
	}

	void Update () {
		if(!_outOfBounds) {
			Vector3 screenPoint = _mainCamera.WorldToViewportPoint(transform.position);
			// t is 1 at the viewport centre and 0 at or past either edge. For x = 0.75: t = 0.5,
			// t² = 0.25, scale 0.85, yOffset 60 with the defaults, alpha 0. The alphas rise above
			// 0 only while x is between 0.25 and 0.75.
			float t = 1f - Mathf.Clamp01(Mathf.Abs(screenPoint.x - 0.5f) * 2f);
			// Skips rewriting the transform and alphas when the horizontal position has not
			// changed.
			if(t != _prevT) {
				_prevT = t;
				float scale = Mathf.Lerp(_cornerScale, 1f, t * t);
				float yOffset = Mathf.Lerp(_cornerOffset, 0f, t * t);
				transform.localScale = new Vector3(scale, scale, 1f);
				transform.localPosition = new Vector3(_startLocalPos.x, _startLocalPos.y + yOffset, _startLocalPos.z);
				_backgroundCanvasGroup.alpha = Mathf.Clamp01(t * 2f - 1f);
				_leaderboardCanvasGroup.alpha = Mathf.Clamp01(t * 2f - 1f);
			}
		}
	}

	void LateUpdate () {
		Vector3 screenPoint = _mainCamera.WorldToViewportPoint(transform.position);
		if(!_outOfBounds) {
			// Beyond 0.2 viewport widths past either edge, the panel stops its animator, stops
			// taking input and hides its content objects; while it stays out, Update leaves the
			// layout alone.
			if(screenPoint.x < -0.2f || screenPoint.x > 1.2f) {
				_outOfBounds = true;
				_levelStateAnimator.enabled = false;
				_backgroundCanvasGroup.blocksRaycasts = false;
				_backgroundCanvasGroup.interactable = false;
				for(int i = 0; i < _contentObjects.Length; i++) {
					_contentObjects[i].SetActive(false);
				}
			}
		}
		else {
			if(screenPoint.x >= -0.2f && screenPoint.x <= 1.2f) {
				_outOfBounds = false;
				_levelStateAnimator.enabled = true;
				_backgroundCanvasGroup.blocksRaycasts = true;
				_backgroundCanvasGroup.interactable = true;
				for(int i = 0; i < _contentObjects.Length; i++) {
					_contentObjects[i].SetActive(true);
				}
			}
		}
	}
	#region Messages to animator methods

	public void SetInitialState(
		string levelName,
		int levelNum,
		bool isTutorial,
		LevelStateEnum levelState,
		float progress,
		float time,
		bool objective0,
		bool objective1,
		bool objective2,
		Medal.MedalTypeEnum medalType,
		int chameleonsToUnlock
		) {

		_levelState = levelState;
		_medal.MedalType = medalType;
		Progress = progress;
		LevelTime = time;

		_levelNameText.text = levelName;
		// levelNum is zero-based; the label shows it plus one.
		_levelNumberText.text = (levelNum + 1).ToString();

		// A positive count shows the lock with that number and zero shows the hole; a negative
		// count shows neither.
		_chameleonLock.SetActive(chameleonsToUnlock > 0);
		_lockHole.SetActive(chameleonsToUnlock == 0);
		_chameleonLockText.text = chameleonsToUnlock.ToString();

		_tutorialIndicator.SetActive(isTutorial);
		// The animator flags are inverted: true means the objective is not met.
		_levelStateAnimator.SetBool("Objective0Disable", !objective0);
		_levelStateAnimator.SetBool("Objective1Disable", !objective1);
		_levelStateAnimator.SetBool("Objective2Disable", !objective2);
		_levelStateAnimator.SetInteger("State", AnimationParamForLevelState(levelState, isTutorial));
		_levelStateAnimator.SetTrigger("Start");
	}

	/// <summary>
	/// A transition that is still running only logs a warning and is not stopped.
	/// </summary>
	public void AnimateProgressChange(float progress, System.Action completion) {
		if(_completion != null) {
			Debug.LogWarning("Running new transition while old one is still active.");
		}
		_completion = completion;
		StartCoroutine(ChangeProgressCoroutine(progress));
	}

	public void AnimateTimeChange(float time, System.Action completion) {
		if(_completion != null) {
			Debug.LogWarning("Running new transition while old one is still active.");
		}
		_completion = completion;
		StartCoroutine(ChangeTimeCoroutine(time));
	}

	public void AnimateUnlock(System.Action completion) {
		if(_completion != null) {
			Debug.LogWarning("Running new transition while old one is still active.");
		}
		_completion = completion;
		_levelStateAnimator.SetTrigger("Unlock");
	}

	public void AnimateFinishLevel(System.Action completion) {
		if(_completion != null) {
			Debug.LogWarning("Running new transition while old one is still active.");
		}
		_completion = completion;
		_levelStateAnimator.SetTrigger("FinishLevel");
	}

	public void AnimateFinishTutorial(System.Action completion) {
		if(_completion != null) {
			Debug.LogWarning("Running new transition while old one is still active.");
		}
		_completion = completion;
		_levelStateAnimator.SetTrigger("FinishTutorial");
	}

	public void PopObjective0(System.Action completion) {
		if(_completion != null) {
			Debug.LogWarning("Running new transition while old one is still active.");
		}
		_completion = completion;
		_levelStateAnimator.SetTrigger("Objective0Pop");
	}

	public void PopObjective1(System.Action completion) {
		if(_completion != null) {
			Debug.LogWarning("Running new transition while old one is still active.");
		}
		_completion = completion;
		_levelStateAnimator.SetTrigger("Objective1Pop");
	}

	public void PopObjective2(System.Action completion) {
		if(_completion != null) {
			Debug.LogWarning("Running new transition while old one is still active.");
		}
		_completion = completion;
		_levelStateAnimator.SetTrigger("Objective2Pop");
	}

	public void TransitionDidFinish() {
		// The field is cleared before the call so the callback can start another transition
		// without its own callback being wiped.
		System.Action completion = _completion;
		_completion = null;
		if(completion != null) {
			completion();
		}
	}
	#endregion

	public void LoadLeaderboardData(string leaderboardID, bool onlyFromCache) {
		if(!onlyFromCache) {
			// The loading flag is raised only when the request may go beyond the cache.
			_levelStateAnimator.SetBool("LeaderboardLoading", true);
		}
		_leaderboardID = leaderboardID;

		PersistentSingleton<LeaderboardsManager>.Instance.Top3ScoresInLeaderboard(
			leaderboardID,
			onlyFromCache,
			(bool error, string loadedLeaderboardID, CombinedLeaderboard combinedLeaderboard) => {
				// The Unity null check ignores replies that arrive after the panel is destroyed.
				// The ID check ignores replies for a leaderboard that a later call has replaced.
				if(this != null && loadedLeaderboardID == _leaderboardID) {
					_levelStateAnimator.SetBool("LeaderboardLoading", false);
					// On error the loading flag still drops, but the old strings stay and
					// ShowLeaderboard is not set.
					if(!error) {
						CreateNamesAndScores(combinedLeaderboard.FriendsLeaderboard, out _friendsLeaderboardNames, out _friendsLeaderboardScores);
						CreateNamesAndScores(combinedLeaderboard.EveryoneLeaderboard, out _everyoneLeaderboardNames, out _everyoneLeaderboardScores);
						RefreshLeaderboardTexts();
						_levelStateAnimator.SetBool("ShowLeaderboard", true);
					}
				}
			});
	}

	#region Messages to button methods
	public void FriendsButtonPressed() {
		// Only the setting changes here; the panel redraws when LocalSettings raises the
		// scope-changed event handled below.
		LocalSettings.LevelSelelectionLeaderboardScope = LeaderboardsManager.LeaderboardScope.Friends;
	}

	public void EveryoneButtonPressed() {
		LocalSettings.LevelSelelectionLeaderboardScope = LeaderboardsManager.LeaderboardScope.Everyone;
	}

	public void LeaderboardButtonPressed() {
		if(LeaderboardButtonPressedEvent != null) {
			// _leaderboardID is null if LoadLeaderboardData has never been called.
			LeaderboardButtonPressedEvent(_leaderboardID);
		}
	}

	public void MainButtonPressed() {
		if(MainButtonPressedEvent != null) {
			MainButtonPressedEvent();
		}
	}
	#endregion

	#region Private methods
	/// <summary>
	/// Builds numbered name lines, cut to 25 characters, and matching score lines, with a newline
	/// before each entry but the first. Entries "Ann" and "Bob" give "1 - Ann\n2 - Bob". A null
	/// list leaves both strings empty.
	/// </summary>
	void CreateNamesAndScores(System.Collections.Generic.List<Prime31.GPGScore> leaderboard, out string names, out string scores) {
		names = string.Empty;
		scores = string.Empty;
		int counter = 0;
		if(leaderboard == null) {
			return;
		}
		foreach(var entry in leaderboard) {
			string name = entry.displayName.Substring(0, Mathf.Min(entry.displayName.Length, 25));
			if(counter == 0) {
				names = names + string.Format("{0} - {1}", counter + 1, name);
				scores = scores + string.Format("{0}", entry.formattedScore);
			}
			else {
				names = names + string.Format("\n{0} - {1}", counter + 1, name);
				scores = scores + string.Format("\n{0}", entry.formattedScore);
			}
			counter++;
		}
	}

	System.Collections.IEnumerator ChangeProgressCoroutine(float progress) {
		_menuSoundManager.PlayLevelProgress();
		float startProgress = Progress;
		// Takes 0.5 s per whole unit of progress, e.g. 0.2 to 0.6 takes 0.2 s.
		float duration = Mathf.Abs(progress - startProgress) * 0.5f;
		float elapsedTime = 0f;

		while(elapsedTime <= duration) {
			Progress = Mathf.Lerp(startProgress, progress, elapsedTime / duration);
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		// Setting the exact target after the loop avoids ending on an interpolated value short of
		// it.
		Progress = progress;
		TransitionDidFinish();
	}

	System.Collections.IEnumerator ChangeTimeCoroutine(float time) {
		float startTime = LevelTime;
		// Takes 0.05 s per second of time difference, e.g. 100 to 60 takes 2 s.
		float duration = Mathf.Abs(time - startTime) * 0.05f;
		float elapsedTime = 0f;

		while(elapsedTime <= duration) {
			LevelTime = Mathf.Lerp(startTime, time, elapsedTime / duration);
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		LevelTime = time;
		TransitionDidFinish();
	}

	/// <summary>
	/// Animator State values: Locked 0, Unfinished 1, finished tutorial 2, finished level 3.
	/// </summary>
	int AnimationParamForLevelState(LevelStateEnum levelState, bool isTutorial) {
		if(levelState == LevelStateEnum.Finished) {
			return isTutorial ? 2 : 3;
		}
		else if(levelState == LevelStateEnum.Locked) {
			return 0;
		}
		else {
			return 1;
		}
	}

	/// <summary>
	/// The selected scope's button is drawn at full alpha and the other at 0.3. Highlighted and
	/// disabled colours copy the normal colour, so hovering does not change the tint.
	/// </summary>
	void RefreshLeaderboardTexts() {
		if(LocalSettings.LevelSelelectionLeaderboardScope == LeaderboardsManager.LeaderboardScope.Friends) {
			ColorBlock colors = _friendsButton.colors;
			colors.normalColor = colors.normalColor.ColorWithAlpha(1f);
			colors.highlightedColor = colors.normalColor;
			colors.disabledColor = colors.normalColor;
			_friendsButton.colors = colors;

			colors = _everyoneButton.colors;
			colors.normalColor = colors.normalColor.ColorWithAlpha(0.3f);
			colors.highlightedColor = colors.normalColor;
			colors.disabledColor = colors.normalColor;
			_everyoneButton.colors = colors;

			_leaderboardNamesText.text = _friendsLeaderboardNames;
			_leaderboardTimesText.text = _friendsLeaderboardScores;
		}
		else {
			ColorBlock colors = _friendsButton.colors;
			colors.normalColor = colors.normalColor.ColorWithAlpha(0.3f);
			colors.highlightedColor = colors.normalColor;
			colors.disabledColor = colors.normalColor;
			_friendsButton.colors = colors;

			colors = _everyoneButton.colors;
			colors.normalColor = colors.normalColor.ColorWithAlpha(1f);
			colors.highlightedColor = colors.normalColor;
			colors.disabledColor = colors.normalColor;
			_everyoneButton.colors = colors;

			_leaderboardNamesText.text = _everyoneLeaderboardNames;
			_leaderboardTimesText.text = _everyoneLeaderboardScores;
		}
	}
	#endregion

	/// <summary>
	/// The scope argument is ignored; RefreshLeaderboardTexts reads the scope from LocalSettings
	/// itself.
	/// </summary>
	void HandleLevelSelelectionLeaderboardScopeHasChangedEvent(LeaderboardsManager.LeaderboardScope scope) {
		RefreshLeaderboardTexts();
	}
}
