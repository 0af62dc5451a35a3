/*
 * Base tutorial controller. After gathering singletons in Start, it polls the player position
 * about every 0.1 seconds of real time. When the region under the player changes, including to
 * none, it tweens the time scale to the region's value or back to 1 and shows or clears its text.
 * It then calls the subclass hook HandleRegionChange.
 */
using System.Collections;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public RangeRegionManager _rangeRegionManager;

	protected Transform _playerTransform;

	protected HUDManager _HUDManager;

	protected TutorialHUDManager _tutorialHUDManager;

	protected TimeManager _timeManager;

	/// <summary>
	/// Region found at the previous poll. It starts null, so the first change fires when the player
	/// enters a region.
	/// </summary>
	private TutorialRegion _lastRegion;

	public virtual void Start()
	{
		Check.Null(_rangeRegionManager);
		_tutorialHUDManager = Singleton<TutorialHUDManager>.Instance;
		_HUDManager = Singleton<CoreManagers>.Instance._HUDManager;
		_playerTransform = Singleton<MainGameParts>.Instance._playerController.transform;
		_timeManager = Singleton<TimeManager>.Instance;
		Check.Null(_timeManager);
		StartCoroutine(RegionCheckCoroutine());
	}

	private IEnumerator RegionCheckCoroutine()
	{
		while (true)
		{
			// Real time is used so that time scales tweened by regions do not stretch the
			// interval. Each wait ends at a frame end, so the gap is at least 0.1 s.
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - start < 0.1f)
			{
				yield return new WaitForEndOfFrame();
			}
			TutorialRegion region = _rangeRegionManager.RangeRegionForPosition(_playerTransform.position);
			// Compared by reference. Leaving every region yields null, which also counts as a
			// change.
			if (region != _lastRegion)
			{
				HandleRegionChangeInternal(region);
				// Base handling runs before the subclass hook, so a subclass can override the text
				// or time scale it just set.
				HandleRegionChange(region);
				_lastRegion = region;
			}
		}
	}

	private void HandleRegionChangeInternal(TutorialRegion region)
	{
		if (region != null)
		{
			_timeManager.TweenToTimeScale(region._timeScale);
		}
		else
		{
			_timeManager.TweenToTimeScale(1f);
		}
		TextTutorialRegion textTutorialRegion = region as TextTutorialRegion;
		if (textTutorialRegion != null)
		{
			_tutorialHUDManager.PresentText(textTutorialRegion.LocalizedText);
		}
		else
		{
			_tutorialHUDManager.PresentText(string.Empty);
		}
	}

	protected virtual void HandleRegionChange(TutorialRegion region)
	{
	}
}
