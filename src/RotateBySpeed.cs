using UnityEngine;

public class RotateBySpeed : MonoBehaviour
{
	public Rigidbody _rigidbody;
	public float _minRotation = -6.0f;
	public float _maxRotation = 6.0f;
	public float _minSpeed = -1.0f;
	public float _maxSpeed = 1.0f;
	public float _smooth = 4.0f;

	private Transform _transform;

	private float _currentRotation;

	private void Awake()
	{
		_transform = transform;
	}

	private void Update()
	{
		// Clamped speed's place in the speed span; with the defaults a speed of 0 gives t = 0.5,
		// the middle rotation.
		var newRotation = Mathf.Lerp(_minRotation, _maxRotation, (Mathf.Clamp(_rigidbody.velocity.x, _minSpeed, _maxSpeed) - _minSpeed) / (_maxSpeed - _minSpeed));

		// Eases toward the target each frame by a factor of _smooth * deltaTime.
		_currentRotation = Mathf.Lerp(_currentRotation, newRotation, _smooth * Time.deltaTime);

		var rot = _transform.eulerAngles;
		rot.z = _currentRotation;

		_transform.eulerAngles = rot;
	}
}
