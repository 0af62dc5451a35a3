/*
 * Singleton front for the tutorial HUD. PresentText forwards text to a fade-text component, and
 * Show and Hide set the main animator's Show bool. The Show…Controls methods fire named triggers
 * on a separate controls animator, and Tutorial subclasses call them as the player moves between
 * regions.
 */
using UnityEngine;

public class TutorialHUDManager : Singleton<TutorialHUDManager>
{
	[SerializeField]
	private Animator _animator;

	[SerializeField]
	private Animator _tutorialControlsAnimator;

	[SerializeField]
	private HUDFadeText _tutorialFadeText;

	private void Start()
	{
		Check.Null(_animator);
		Check.Null(_tutorialFadeText);
	}

	public void PresentText(string text)
	{
		_tutorialFadeText.PresentText(text);
	}

	public void ShowIdleTutorialControls()
	{
		_tutorialControlsAnimator.SetTrigger("Idle");
	}

	public void Hide()
	{
		_animator.SetBool("Show", false);
	}

	public void Show()
	{
		_animator.SetBool("Show", true);
	}

	public void ShowRightTapTutorialControls()
	{
		_tutorialControlsAnimator.SetTrigger("RightTap");
	}

	public void ShowLeftTapTutorialControls()
	{
		_tutorialControlsAnimator.SetTrigger("LeftTap");
	}

	public void ShowRightHoldTutorialControls()
	{
		_tutorialControlsAnimator.SetTrigger("RightHold");
	}

	public void ShowJumpAndSwitchTutorialControls()
	{
		_tutorialControlsAnimator.SetTrigger("JumpAndSwitch");
	}
}
