/*
 * Plays the menu-move sound when the help screen starts. On Back it plays the slide-down animation
 * and the sound, then starts the coroutine that returns to the "Settings" scene with a 0.4 s
 * argument.
 */
using UnityEngine;

public class HelpMenuManager : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;

    void Awake()
    {
        Check.Null(_animator);
    }

    void Start()
    {
        PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
    }

    public void BackButtonPressed()
    {
        _animator.SetTrigger("MoveDown");
        PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
        StartCoroutine(GameScenesManager.TransitionToScene("Settings", 0.4f));
    }
}
