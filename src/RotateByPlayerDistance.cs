/*
 * Turns this object from the start to the end rotation, eased by the curve, as the player's x
 * nears a point _distanceOffset left of this object's starting x.
 */
using UnityEngine;

public class RotateByPlayerDistance : MonoBehaviour
{
	public float _startDistance = 5;
	public float _distanceOffset = 0.5f;
	public AnimationCurve _rotationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
	public Vector3 _startRotation;
	public Vector3 _endRotation;
	public bool _stopWhenPlayerIsOnTheRightSide;

	private Transform _playerTransform;
	private float _posX;
	private Transform _transform;

	private void Awake()
	{
		_transform = transform;
		_posX = _transform.position.x;
		_transform.eulerAngles = _startRotation;
	}

	private void Start()
	{
		_playerTransform = Singleton<MainGameParts>.Instance._playerRigidbody2D.transform;
	}

	private void LateUpdate()
	{
		if (_stopWhenPlayerIsOnTheRightSide)
		{
			// With the stop option, once the player passes the point the end rotation is set and
			// the component disables itself for good.
			if (_playerTransform.position.x > _posX - _distanceOffset)
			{
				_transform.eulerAngles = _endRotation;
				enabled = false;
				return;
			}
		}
		// The distance is absolute, so without the stop option the rotation eases back as the
		// player moves past the point.
		var distance = Mathf.Abs(_playerTransform.position.x - (_posX - _distanceOffset));
		// p is 0 at _startDistance away and 1 at the point; for example, start distance 5 with the
		// player 2 units away gives 0.6. Farther away, p is negative and the rotation is left as
		// it is.
		var p = 1 - distance / _startDistance;

		if (p < 0)
			return;

		_transform.eulerAngles = Vector3.Lerp(_startRotation, _endRotation, _rotationCurve.Evaluate(p));
	}
}
