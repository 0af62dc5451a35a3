/*
 * Pitches the camera toward the player each LateUpdate. The angle from camera to player in the Y-Z
 * plane, plus an offset, is clamped, smoothed over time and written as the negated local X
 * rotation.
 */
using UnityEngine;

public class GameCameraAngle : MonoBehaviour {
    [SerializeField]
    private Transform _playerTransform = null;
    [SerializeField]
    private float _minAngle = -10.0f;
    [SerializeField]
    private float _maxAngle = 5.0f;
    [SerializeField]
    private float _smooth = 2.0f;
    [SerializeField]
    private float _offset = 5.0f;

    private Transform _transform = null;
    private float _angle = 0.0f;

    private void Awake() {
        Check.Null(_playerTransform);
        _transform = transform;
        _angle = _offset;
    }

    private void LateUpdate() {
        Vector3 camPos = _transform.position;
        var playerPos = _playerTransform.position;
        var diffPos = playerPos - camPos;

        // E.g. a player 2 above and 10 ahead gives about 11.3 degrees from atan2; adding 5 makes
        // 16.3, which the default range of -5 to 10 clamps to 10.
        var targetAngle = Mathf.Clamp(Mathf.Atan2(diffPos.y, diffPos.z) * Mathf.Rad2Deg + _offset, -_maxAngle, -_minAngle);
        // Frame-rate dependent easing toward the target; a larger _smooth reaches it faster.
        _angle = Mathf.Lerp(_angle, targetAngle, Time.deltaTime * _smooth);
        var camPodAngle = _transform.localEulerAngles;
        camPodAngle.x = -_angle;
        _transform.localEulerAngles = camPodAngle;
    }
}
