/*
 * Shows a count in a label, plays a count-change animation on request, and re-raises a button
 * press as an event for other code.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChameleonCountController : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private Text _countText;
    private int _count;

    public event System.Action ButtonPressedEvent;

    public int Count
    {
        get => _count;
        // Every set rewrites the label, even when the value is unchanged.
        set
        {
            _count = value;
            _countText.text = value.ToString();
        }
    }

    void Awake()
    {
        Check.Null(_animator);
        Check.Null(_countText);
    }

    public void ShowCountChange()
        => _animator.SetTrigger("ShowCountChange");

    public void ButtonPressed()
        => ButtonPressedEvent?.Invoke();
}
