// Stands in for the animation clips that show and hide a panel: the panel's CanvasGroup follows one
// of an animator's bools or triggers (shown: seen and clickable; hidden: neither, and `show` leaves it out).
using UnityEngine;

public class PanelAnimation : MonoBehaviour
{
    public Animator _animator;
    public string _bool;
    public bool _hideWhenSet;
    CanvasGroup _group;

    void Awake()
    {
        _group = GetComponent<CanvasGroup>() ?? gameObject.AddComponent<CanvasGroup>();
        LateUpdate();
    }

    void LateUpdate()
    {
        bool shown = _animator.GetBool(_bool) != _hideWhenSet;
        _group.alpha = shown ? 1 : 0;
        _group.interactable = shown;
    }

    /// <summary>A panel shown while animator's bool is set (hideWhenSet: hidden once it is set, as by a trigger).</summary>
    public static void Follow(GameObject panel, Animator animator, string boolName, bool hideWhenSet = false)
    {
        var p = panel.AddComponent<PanelAnimation>();
        p._animator = animator;
        p._bool = boolName;
        p._hideWhenSet = hideWhenSet;
    }
}
