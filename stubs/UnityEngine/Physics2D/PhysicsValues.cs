// Stand-in for Unity's Rigidbody, SpringJoint2D, Collision2D and ContactPoint2D: they only hold values.
namespace UnityEngine
{
	/// <summary>
	/// AddTorque only adds the torque to a private field that nothing reads, so no body turns,
	/// unlike Unity, which applies it in the physics step.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		private Vector3 _angularVelocity;

		public void AddTorque(Vector3 torque)
		{
			_angularVelocity += torque;
		}
	}

	public class SpringJoint2D : Component
	{
		public Vector2 anchor;
		public Vector2 connectedAnchor;
		public float dampingRatio;
		public float frequency;
		public float distance;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
	}
}
