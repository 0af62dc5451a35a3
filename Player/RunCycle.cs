// Stands in for the run clip's animation events: while the animator's bool is set, the feet touch
// the ground in turn, every _interval seconds of game time.
using UnityEngine;

public class RunCycle : MonoBehaviour
{
    public Animator _animator;
    public string _bool;
    public float _interval = 0.3f;
    float _time;
    bool _left;

    void Update()
    {
        if (!_animator.GetBool(_bool))
        {
            _time = _interval;
            return;
        }
        _time += Time.deltaTime;
        if (_time < _interval) return;
        _time -= _interval;
        _left = !_left;
        SendMessage(_left ? "LeftFootDidTouchTheGround" : "RightFootDidTouchTheGround");
    }
}
