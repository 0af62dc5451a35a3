/*
 * Changes a HUD label's text by fading its CanvasGroup out, replacing the text and fading back in;
 * an empty string fades out and then disables the Text. Each request stops the running fade first.
 * The new fade starts from the group's current alpha, so an interrupted fade continues without a
 * jump.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HUDFadeText : MonoBehaviour
{
    public Text _text;
    public CanvasGroup _canvasGroup;

    void Awake()
    {
        Check.Null(_text);
        Check.Null(_canvasGroup);

        enabled = false;
        _text.text = string.Empty;
    }

    public void PresentText(string text)
    {
        // When the Text is already disabled and there is nothing to show, there is nothing to fade
        // out, so the pending fade is only stopped.
        if (text == string.Empty && !_text.enabled)
        {
            StopCoroutine(nameof(PresentTextCoroutine));
        }
        else
        {
            StopCoroutine(nameof(PresentTextCoroutine));
            StartCoroutine(nameof(PresentTextCoroutine), text);
        }

    }

    public void HideText()
    {
        if (!_text.enabled)
        {
            StopCoroutine(nameof(PresentTextCoroutine));
        }
        else
        {
            StopCoroutine(nameof(PresentTextCoroutine));
            StartCoroutine(nameof(PresentTextCoroutine), string.Empty);
        }
    }

    private IEnumerator PresentTextCoroutine(string text)
    {
        Color textColor = _text.color;
        float alpha = _canvasGroup.alpha;
        while (alpha > 0f)
        {
            _canvasGroup.alpha = alpha;
            _text.color = textColor;
            // Unscaled time keeps fades running while Time.timeScale is 0. At rate 3 a full fade
            // takes about 0.33 s, which is roughly 20 frames at 60 fps.
            alpha -= Time.unscaledDeltaTime * 3;
            yield return new WaitForEndOfFrame();
        }

        _canvasGroup.alpha = 0;
        _text.color = textColor;
        _text.text = text;

        if (text == string.Empty)
        {
            _text.enabled = false;
            yield break;
        }

        _text.enabled = true;
        alpha = 0;
        while (alpha < 1f)
        {
            _canvasGroup.alpha = alpha;
            _text.color = textColor;
            alpha += Time.unscaledDeltaTime * 3;
            yield return new WaitForEndOfFrame();
        }
        _canvasGroup.alpha = 1;
        _text.color = textColor;
    }
}
