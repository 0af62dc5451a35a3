/*
 * Shakes this transform's local position in X and Y for a set time after Shake is called, then
 * resets it to the origin and disables itself. Strength follows _strengthCurve over normalized
 * time, and the unscaled option makes the timing independent of Time.timeScale.
 */
using UnityEngine;

public class Screenshake : MonoBehaviour {
    [SerializeField]
    private bool _unscaledTime = false;
    [SerializeField]
    private AnimationCurve _strengthCurve = null;

    private float _elapsedTime;
    private float _duration;
    private Vector2 _strength;
    private float _speed;
    private float _randomOffset = 0.0f;

    private void Awake() {
        // Inactivate when started.
        enabled = false;
    }

    void LateUpdate() {
        // The curve is sampled at elapsed over duration, from 0 to 1; e.g. 0.25 s into a 0.5 s
        // shake samples it at 0.5.
        Vector2 currStrength = _strength * _strengthCurve.Evaluate(_elapsedTime / _duration);
        var pos = new Vector3(
            Mathf.Sin(_speed * _elapsedTime + _randomOffset) * currStrength.x,
            Mathf.Sin(_speed * _elapsedTime * 1.3f + _randomOffset) * currStrength.y,
            0.0f);
        transform.localPosition = pos;

        _elapsedTime += _unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (_elapsedTime >= _duration) {
            transform.localPosition = Vector3.zero;
            enabled = false;
        }
    }

    public void Shake(float duration, float strength, float speed) {
        Shake(duration, new Vector2(strength, strength), speed);
    }

    public void Shake(float duration, Vector2 strength, float speed) {
        // A random phase makes repeated shakes start at different points of the sine waves.
        _randomOffset = UnityEngine.Random.Range(0.0f, 10.0f);
        _elapsedTime = 0.0f;
        _duration = duration;
        _strength = strength;
        _speed = speed; 
        enabled = true;
    }
}
