/*
 * Fires animator triggers for the level-complete circle and forwards progress messages to a fading
 * HUD text, hiding that text when the chameleon drops.
 */
using UnityEngine;

public class LevelCompleteCircle : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private HUDFadeText _progressText;

    void Awake()
    {
        Check.Null(_animator);
        Check.Null(_progressText);
    }

    public void ShowChameleonInstantly()
        => _animator.SetTrigger("ShowChameleonInstantly");

    public void ShowChameleonDrop()
    {
        _animator.SetTrigger("ShowChameleonDrop");
        _progressText.HideText();
    }

    public void ShowProgressText(string text)
    {
        // Null or empty text is ignored, so the label is cleared only through HideText.
        if (text == null || text.Length <= 0)
            return;

        _progressText.PresentText(text);
    }

    public void ShowLock()
        => _animator.SetTrigger("ShowLock");

    public void Unlock()
        => _animator.SetTrigger("Unlock");
}
