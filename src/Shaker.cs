/*
 * Jitters this transform around its starting local position using SmoothRandom while shake time
 * remains, then snaps back and disables itself. Calls to Shake add time up to a cap.
 */
using UnityEngine;

public class Shaker : MonoBehaviour {
    private Transform _transform = null;
    private Vector3 _startLocalPos;
    private float _remainingShakeTime = 0.0f;

    public float _shakeScale = 0.2f;
    public float _shakeSpeed = 0.2f;
    public float _maxShakeDuration = 1.0f;

    private void Awake() {
        _transform = transform;
        _startLocalPos = _transform.localPosition;
    }

    private void OnEnable() {
        _transform.localPosition = _startLocalPos;
    }

    private void Update() {
        _remainingShakeTime -= Time.deltaTime;
        if (_remainingShakeTime <= 0.0f) {
            _transform.localPosition = _startLocalPos;
            enabled = false;
            return;
        }
        Vector3 rand = SmoothRandom.GetVector3(_shakeSpeed);
        Debug.Log(rand);
        // Shifts x and y by -0.5 and drops z, so the offset stays in the local XY plane before
        // scaling.
        rand.x -= 0.5f;
        rand.y -= 0.5f;
        rand.z = 0.0f;
        _transform.localPosition = _startLocalPos + rand * _shakeScale;
    }

    public void Shake(float duration) {
        if (duration <= 0.0f) return;
        enabled = true;
        // Durations accumulate but are capped; e.g. 0.3 s remaining plus Shake(1.0) gives 1.3,
        // which the default cap clamps to 1.0.
        _remainingShakeTime += duration;
        _remainingShakeTime = Mathf.Min(_remainingShakeTime, _maxShakeDuration);
    }
}
