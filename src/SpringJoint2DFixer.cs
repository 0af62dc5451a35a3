using UnityEngine;

// Unity 5.4.x has a bug and SpringJoint2D ignores changes in Editor if a GameObject is rotated. This script moves the joint to the right position in runtime.
public class SpringJoint2DFixer : MonoBehaviour
{
	/// <summary>
	/// Fixed spring settings applied to every SpringJoint2D here, replacing values set in the
	/// editor.
	/// </summary>
	private const float kDampingRatio = 0.4f;
	private const float kFrequency = 2.5f;
	private const float kDistance = 0.005f;

	private Vector2 _offset = new Vector2(0, 0.1f);

	private void Awake()
	{
		var joints = GetComponents<SpringJoint2D>();

		foreach (var joint in joints)
		{
			// Connected anchor is set in world space from the joint's own anchor, raised by the
			// offset.
			joint.connectedAnchor = (Vector2)transform.TransformPoint(joint.anchor) + _offset;

			joint.dampingRatio = kDampingRatio;
			joint.frequency = kFrequency;
			joint.distance = kDistance;
		}
	}
}
