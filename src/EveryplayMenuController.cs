/*
 * Drives a menu panel's show and hide animation through the "Show" animator bool. Handler methods
 * swap the face-camera and recording button sprites and set whether the recording button can be
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class EveryplayMenuController : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private Button _faceCamButton;
    [SerializeField]
    private Image _faceCamButtonImage;
    [SerializeField]
    private Button _recordingButton;
    [SerializeField]
    private Image _recordingButtonImage;
    [SerializeField]
    private Sprite _faceCamOnSprite;
    [SerializeField]
    private Sprite _recordingOnSprite;

    private bool _shouldStartFaceCamRecording;
    private Sprite _recordingOffSprite;
    private Sprite _faceCamOffSprite;

    void Awake()
    {

    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// The handlers only change visuals; each on/off pair writes the same Image, so whichever was
    /// called last wins.
    /// </summary>
    private void HandleRecordingStarted()
        => _recordingButtonImage.sprite = _recordingOnSprite;

    private void HandleRecordingStopped()
        => _recordingButtonImage.sprite = _recordingOffSprite;

    /// <summary>
    /// Passing false disables the recording button so it can't be pressed.
    /// </summary>
    private void HandleReadyForRecording(bool ready)
        => _recordingButton.interactable = ready;

    private void HandleFaceCamSessionStarted()
        => _faceCamButtonImage.sprite = _faceCamOnSprite;

    private void HandleFaceCamSessionStopped()
        => _faceCamButtonImage.sprite = _faceCamOffSprite;

    private void HandleFaceCamRecordingPermission(bool granted)
    { }

    public void ShowMenu()
        => _animator.SetBool("Show", true);

    public void HideMenu()
        => _animator.SetBool("Show", false);

    /// <summary>
    /// Closing only hides the menu through the animator; the object stays active.
    /// </summary>
    public void CloseButtonPressed()
    {
        HideMenu();
    }

    public void EveryplayVideosButtonPressed()
    {

    }

    public void FaceCamButtonPressed()
    {

    }

    public void RecordingButtonPressed()
    {

    }

    public void ShareButtonPressed()
    {
    }
}
