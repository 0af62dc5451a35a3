/*
 * Moves the object on a circle of _radius in the XZ plane around its start, at _speed radians per
 * second of level time. One lap takes 2π/_speed seconds.
 */
using UnityEngine;

public class MoveInCircle : MonoBehaviour
{
	public float _radius;

	public float _speed;

	private Vector3 _startPos;

	private void Start()
	{
		_startPos = transform.position;
	}

	private void Update()
	{
		transform.position = _startPos + new Vector3(Mathf.Sin(Time.timeSinceLevelLoad * _speed) * _radius, 0f, Mathf.Cos(Time.timeSinceLevelLoad * _speed) * _radius);
	}
}
