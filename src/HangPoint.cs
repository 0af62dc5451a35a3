/*
 * Points this object at a spot in the target's space, given by its parent's local position with z
 * forced to 0.1. It disables itself in Awake and runs only while its renderer is visible.
 */
using UnityEngine;

public class HangPoint : MonoBehaviour
{
	[SerializeField]
	private Transform _targetTransform;

	private Vector3 _targetOffset;

	private Transform _transform;

	private void Awake()
	{
		Check.Null(GetComponent<Renderer>());
		Check.Null(_targetTransform);

		_transform = transform;

		_targetOffset = transform.parent.transform.localPosition;
		_targetOffset.z = 0.1f;

		enabled = false;
	}

	private void Update()
	{
		_transform.LookAt(_targetTransform.TransformPoint(_targetOffset));
	}

	private void OnBecameVisible()
	{
		enabled = true;
	}

	private void OnBecameInvisible()
	{
		enabled = false;
	}
}
