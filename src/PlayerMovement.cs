using UnityEngine;

/// <summary>
/// Runs the body to the right: below the normal speed it accelerates up to it, above it friction
/// brakes it down to it, more gently while skating.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class PlayerMovement : MonoBehaviour {

	//------------------------------------------------//

	public bool DisableFriction { get; set; }
	public bool DisableAcceleration { get; set; }
	public bool UseSkateFriction { get; set; }

	//------------------------------------------------//
	//                   INTERNAL                     //
	//------------------------------------------------//

	public float _normalSpeed = 4f;
	public float _acceleration = 8f;
	public float _friction = 3f;
	public float _skateFriction = 0.5f;

	private Rigidbody2D _rigidbody2D;

	private void Awake () {
		_rigidbody2D = GetComponent<Rigidbody2D> ();
	}

	private void FixedUpdate () {
		var velocity = _rigidbody2D.velocity;
		if (velocity.x < _normalSpeed) {
			if (!DisableAcceleration)
				velocity.x = Mathf.Min (velocity.x + _acceleration * Time.fixedDeltaTime, _normalSpeed);
		} else if (!DisableFriction) {
			// Braking stops at the normal speed, so boosts wear off without undershooting it.
			velocity.x -= (UseSkateFriction ? _skateFriction : _friction) * Time.fixedDeltaTime;
			if (velocity.x < _normalSpeed)
				velocity.x = _normalSpeed;
		}
		_rigidbody2D.velocity = velocity;
	}

	/// <summary>
	/// Adds to the current velocity; friction then brings it back to the normal speed.
	/// </summary>
	public void BoostVelocity (Vector2 velocity) {
		_rigidbody2D.velocity += velocity;
	}
}
