/*
 * Runs the settings screen. Animator parameters open and close the reset-progress dialogue and the
 * credits panel. The back and help actions play a move-down animation and sound, then start a
 * scene transition to MainMenu or Help. A toggle mirrors LocalSettings.ScreenRecording, and the
 * face-cam handlers only show or hide a checkmark.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SettingsMenuManager : MonoBehaviour
{

	[SerializeField]
	Animator _animator;
	[SerializeField]
	Image _faceCamCheckmarkImage;
	[SerializeField]
	private Button _faceCamButton;
	[SerializeField]
	private Toggle _screenRecordingToggle;

	bool _shouldStartFaceCamRecording;

	void Start()
	{
		Check.Null(_animator);
		Check.Null(_screenRecordingToggle);
		Check.Null(_faceCamButton);
		Check.Null(_faceCamCheckmarkImage);

		_screenRecordingToggle.isOn = LocalSettings.ScreenRecording;
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
	}

	void OnDestroy()
	{
	}

	public void OnCancel(BaseEventData data)
	{
		BackButtonPressed();
	}

	private void HandleFaceCamSessionStarted()
	{
		_faceCamCheckmarkImage.enabled = true;
	}

	private void HandleFaceCamSessionStopped()
	{
		_faceCamCheckmarkImage.enabled = false;
	}

	private void HandleFaceCamRecordingPermission(bool granted)
	{
	}

	public void BackButtonPressed()
	{
		_animator.SetTrigger("MoveDown");
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		// Animation, sound and transition coroutine all start in this one call, and nothing here
		// stops a second press from starting another transition.
		StartCoroutine(GameScenesManager.TransitionToScene("MainMenu", 0.4f));
	}

	public void ResetProgressButtonPressed()
	{
		_animator.SetBool("ShowResetDialogue", true);
	}

	public void ResetDialogueButtonPressed(bool reset)
	{
		if(reset)
		{
			// Progress is reset only on a confirming answer; either answer closes the dialogue.
			PersistentSingleton<GameDataManager>.Instance.ResetProgress();
		}
		_animator.SetBool("ShowResetDialogue", false);
	}

	public void CreditsButtonPressed()
	{
		_animator.SetBool("ShowCredits", true);
	}

	public void MoreGamesButtonPressed()
	{
		GarraTixClient.ShowMoreGames();
	}

	public void CreditsBackButtonPressed()
	{
		_animator.SetBool("ShowCredits", false);
	}

	public void HelpButtonPressed()
	{
		_animator.SetTrigger("MoveDown");
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		StartCoroutine(GameScenesManager.TransitionToScene("Help", 0.4f));
	}

	public void FaceCamButtonPressed()
	{
	}

	public void ScreenRecordingToggleValueHasChanged()
	{
		// Reads the toggle directly instead of taking a value, so the stored setting always
		// matches the toggle's current state, whatever event calls this.
		LocalSettings.ScreenRecording = _screenRecordingToggle.isOn;
	}

	void Update()
	{
		// The Cancel input acts like the on-screen back button in any frame where it is pressed
		// down.
		if(Input.GetButtonDown("Cancel"))
		{
			BackButtonPressed();
		}
	}
}
