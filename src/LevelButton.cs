/*
 * Shows a level button as locked, unlocked or finished by playing the matching animator state,
 * either from its start or jumped straight to its end.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public Animator _animator;
    public Image[] _starImages;

    public enum StateEnum
    {
        Undefined,
        Locked,
        Unlocked,
        Finished
    }

    private StateEnum _state;

    private int lockedAnimStateID;
    private int unlockedAnimStateID;
    private int finishedAnimStateID;

    public StateEnum State => _state;

    void Awake()
    {
        Check.Null(_animator);
        Check.Array(_starImages, 3, false);

        // The names are hashed once so each Play call avoids a string lookup.
        lockedAnimStateID = Animator.StringToHash("Locked");
        unlockedAnimStateID = Animator.StringToHash("Unlocked");
        finishedAnimStateID = Animator.StringToHash("Finished");
    }

    public void SetStateWithAnimation(StateEnum newState, bool animated)
    {
        // The field starts as Undefined, so the first call with any defined state always plays.
        if (_state == newState)
        {
            return;
        }

        int animStateID = 0;
        switch (newState)
        {
            case StateEnum.Unlocked:
                animStateID = unlockedAnimStateID;
                break;
            case StateEnum.Locked:
                animStateID = lockedAnimStateID;
                break;
            case StateEnum.Finished:
                animStateID = finishedAnimStateID;
                break;
        }

        // Normalized time 0 plays the whole animation; 1 shows its final pose at once.
        _animator.Play(animStateID, 0, animated ? 0 : 1);
        _state = newState;
    }
}
