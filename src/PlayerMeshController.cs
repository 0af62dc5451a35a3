/*
 * Each frame sets animator layer 1's weight to 1 when the player is grounded on a slope under 30
 * degrees and moves faster than 0.1 horizontally. Otherwise it sets 0, with no blending.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class PlayerMeshController : MonoBehaviour {

	public GroundedCheck _groundCheck;
	public Rigidbody2D _playerRigidBody;

	private Animator _animator;

	private void Awake () {
		_animator = GetComponent<Animator>();
	}

	private void Update () {
		var weight = (_groundCheck.IsGrounded &&
		             Vector2.Angle (_groundCheck.GroundNormal, Vector2.up) < 30 &&
		             Mathf.Abs (_playerRigidBody.velocity.x) > 0.1f) ?
			1.0f : 0.0f;
		_animator.SetLayerWeight (1, weight);
	}
}
