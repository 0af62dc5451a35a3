/*
 * Bobs the object ±0.4 around its starting height while keeping its current x and z. At 2 rad/s,
 * one cycle takes π ≈ 3.14 seconds.
 */
using UnityEngine;

public class Jumping : MonoBehaviour
{
	private Transform _transform;

	private Vector3 _startPos;

	private void Start()
	{
		_transform = transform;
		_startPos = _transform.position;
	}

	private void Update()
	{
        Vector3 position = _transform.position;
		position.y = _startPos.y + Mathf.Sin(Time.timeSinceLevelLoad * 2f) * 0.4f;
		_transform.position = position;
	}
}
