/*
 * Eases a CanvasGroup's alpha toward the Alpha target each frame. During a fade-out it snaps to 0
 * once alpha drops below 0.01, because the Lerp alone would only approach 0 slowly.
 */
using UnityEngine;

public class FadingCanvasGroup : MonoBehaviour
{
    public CanvasGroup _canvasGroup;
    public float _smooth = 4;

    public float Alpha { get; set; }

    void Awake()
    {
        Check.Null(_canvasGroup);
    }

    void Update()
    {
        if (Alpha == 0 && _canvasGroup.alpha < 0.01f)
        {
            _canvasGroup.alpha = 0;
        }
        else
        {
            _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, Alpha, Time.deltaTime * _smooth);
        }
    }
}
