/*
 * Drives the control-hint animations from region IDs. Inside the TapToSwitch region it waits for
 * the switch button, and pressing it restores normal time, clears the text and shows the idle
 * controls. The base class applies each region's time scale and text before HandleRegionChange
 * runs.
 */
using HMLocalization;
using UnityEngine;

public class IntroTutorial : Tutorial
{
	private const string kTapToJumpRegionID = "TapToJump";

	private const string kHoldToJumpRegionID = "HoldToJump";

	private const string kTapToSwitchRegionID = "TapToSwitch";

	private const string kJumpAndSwitchRegionID = "JumpAndSwitch";

	private bool _insideTapToSwitchRegion;

	public override void Start()
	{
		// Runs first so that _HUDManager, _timeManager and _tutorialHUDManager are filled before
		// they are used below.
		base.Start();
		_HUDManager.ShowTopBar = false;
		Singleton<GameControlsManager>.Instance.SwitchButtonWasPressedEvent += delegate
		{
			if (_insideTapToSwitchRegion)
			{
				_timeManager.TweenToTimeScale(1f);
				_tutorialHUDManager.PresentText(string.Empty);
				_tutorialHUDManager.ShowIdleTutorialControls();
			}
		};
	}

	protected override void HandleRegionChange(TutorialRegion region)
	{
		if (region == null)
		{
			_insideTapToSwitchRegion = false;
			_tutorialHUDManager.ShowIdleTutorialControls();
			return;
		}
		if (region._ID == kTapToJumpRegionID)
		{
			_tutorialHUDManager.ShowRightTapTutorialControls();
		}
		if (region._ID == kHoldToJumpRegionID)
		{
			_tutorialHUDManager.ShowRightHoldTutorialControls();
		}
		if (region._ID == kJumpAndSwitchRegionID)
		{
			_tutorialHUDManager.ShowJumpAndSwitchTutorialControls();
		}
		// This if/else clears the flag for every non-null region other than TapToSwitch, so the
		// switch-button handler acts only while the player is in that region.
		if (region._ID == kTapToSwitchRegionID)
		{
			_insideTapToSwitchRegion = true;
			_tutorialHUDManager.ShowLeftTapTutorialControls();
		}
		else
		{
			_insideTapToSwitchRegion = false;
		}
	}
}
