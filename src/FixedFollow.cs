/*
 * Keeps this object at the followed object's position plus offset, replacing each axis flagged as
 * fixed with the matching fixedPos component; it is placed once in Awake and again every frame.
 */
using UnityEngine;

public class FixedFollow : MonoBehaviour {

	public GameObject followObject;
	public Vector3 offset;
	public Vector3 fixedPos;
	public bool fixedX;
	public bool fixedY;
	public bool fixedZ;

	private Transform _followTransform;
	private Transform _transform;

	private void Awake () {
		_transform = transform;
		_followTransform = followObject.transform;
		var pos = _followTransform.position + offset;
		if (fixedX)
			pos.x = fixedPos.x;
		if (fixedY)
			pos.y = fixedPos.y;
		if (fixedZ)
			pos.z = fixedPos.z;
		_transform.position = pos;
	}

	/// <summary>
	/// LateUpdate runs after every Update, so this uses the target's position for the current
	/// frame.
	/// </summary>
	private void LateUpdate () {
		var pos = _followTransform.position + offset;
		if (fixedX)
			pos.x = fixedPos.x;
		if (fixedY)
			pos.y = fixedPos.y;
		if (fixedZ)
			pos.z = fixedPos.z;
		_transform.position = pos;
	}
}
