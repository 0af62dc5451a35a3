/*
 * Moves this object back and forth along _offset as a cosine of the player's horizontal distance
 * from its start, so it animates with the player's progress rather than with time.
 */
using UnityEngine;

public class SinMove : MonoBehaviour {
    public Vector3 _offset;
    public float _speed = 1.0f;
    public float _timingOffset = 0.0f;

    private Transform _transform = null;
    private Transform _playerTransform = null;
    private Vector3 _startPos = Vector3.zero;
    private float _transformedTimeOffset = 0.0f;

    private void Start() {
        _transform = transform;
        _playerTransform = Singleton<MainGameParts>.Instance._playerRigidbody2D.transform;
        _startPos = _transform.localPosition;
    }

    private void LateUpdate() {
        float relativeX = _playerTransform.position.x - _startPos.x;
        // _speed is cycles per unit of player X and _timingOffset shifts the phase in half cycles;
        // e.g. with speed 1 and no phase, 0.5 units gives cos(PI) = -1, which puts the object at
        // start minus offset.
        _transform.localPosition = _startPos + Mathf.Cos(relativeX * Mathf.PI * 2.0f * _speed + Mathf.PI * _timingOffset) * _offset;
    }
}
