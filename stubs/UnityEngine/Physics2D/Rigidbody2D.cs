// Stand-in for Unity's Rigidbody2D: a body that Physics2D.Step moves by gravity and velocity.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public bool isKinematic;

		// The body lives at its transform; writing moves the transform and keeps its z.
		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}
	}
}
