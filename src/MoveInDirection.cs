/*
 * Moves the object by _direction units per second, scaled by frame time so the speed does not
 * depend on frame rate.
 */
using UnityEngine;

public class MoveInDirection : MonoBehaviour
{
	public Vector3 _direction;

	private Transform _transform;

	private void Start()
	{
		_transform = transform;
	}

	private void Update()
	{
		_transform.position += _direction * Time.deltaTime;
	}
}
