using UnityEngine;

/// <summary>
/// Eases toward the player's position plus _offset after all Updates. ResetCameraPos jumps there at
/// once, for example after _offset has changed.
/// </summary>
public class GameCameraFollow : MonoBehaviour {
    [SerializeField]
    private Transform _playerTransform = null;
    [SerializeField]
    private float _smooth = 10.0f;

    public Vector3 _offset = new Vector3(0.0f, 1.0f, -10.0f);

    private Transform _transform = null;

    private void Awake() {
        Check.Null(_playerTransform);
        _transform = transform;
    }

    private void Start() {
        ResetCameraPos();
    }

    private void LateUpdate() {
        _transform.position = Vector3.Lerp(_transform.position, _playerTransform.position + _offset, Time.deltaTime * _smooth);
    }

    public void ResetCameraPos() {
        _transform.position = _playerTransform.position + _offset;
    }
}
