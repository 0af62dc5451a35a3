using UnityEngine;
using System;

/// <summary>
/// Jumps on the jump control: a first jump from the ground or within the coyote time after leaving
/// it, then a second one in the air. Letting go of the control while rising cuts the rise, so
/// holding it jumps higher.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(GroundedCheck))]
public class PlayerJump : MonoBehaviour {

	//------------------------------------------------//

	/// <summary>
	/// Passes the number of jumps before this one since the ground: 0 for the first jump.
	/// </summary>
	public event Action<int> PlayerDidJumpEvent;
	public event Action PlayerDidFinishJumpEvent;

	//------------------------------------------------//

	/// <summary>
	/// Counted up after PlayerDidJumpEvent, so handlers still read the count before the jump.
	/// </summary>
	public int NumberOfJumpsSinceGrounded { get; private set; }

	/// <summary>
	/// From a jump until the landing after it.
	/// </summary>
	public bool IsJumping { get; private set; }

	//------------------------------------------------//
	//                   INTERNAL                     //
	//------------------------------------------------//

	public float _jumpVelocity = 7f;
	public float _secondJumpVelocity = 6f;
	public float _releasedJumpVelocityMul = 0.5f;
	public float _coyoteTime = 0.1f;

	private const int kMaxNumberOfJumps = 2;

	private Rigidbody2D _rigidbody2D;
	private GroundedCheck _groundedCheck;
	private GameControlsManager _gameControlsManager;
	private float _timeSinceGrounded;
	private bool _leftGround;
	private bool _jumpReleased;

	private void Awake () {
		_rigidbody2D = GetComponent<Rigidbody2D> ();
		_groundedCheck = GetComponent<GroundedCheck> ();
	}

	private void Start () {
		_gameControlsManager = GameControlsManager.Instance;
	}

	private void Update () {
		if (_gameControlsManager.JumpButtonWasPressed)
			Jump ();
	}

	private void FixedUpdate () {
		if (_groundedCheck.IsGrounded) {
			// Only a grounded step after an airborne one is a landing. The step right after a jump
			// from the ground is still grounded, since the body has not moved yet.
			if (_leftGround)
				Land ();
			_timeSinceGrounded = 0;
		} else {
			_leftGround = true;
			_timeSinceGrounded += Time.fixedDeltaTime;
		}
		// The rise is cut once per jump, on the first step without the control held.
		if (IsJumping && !_jumpReleased && !_gameControlsManager.JumpButtonIsHeld) {
			_jumpReleased = true;
			var velocity = _rigidbody2D.velocity;
			if (velocity.y > 0) {
				velocity.y *= _releasedJumpVelocityMul;
				_rigidbody2D.velocity = velocity;
			}
		}
	}

	private void Jump () {
		// A landing seen by the ground check but not yet by FixedUpdate is taken first.
		if (_leftGround && _groundedCheck.IsGrounded)
			Land ();
		int numberOfJumps = NumberOfJumpsSinceGrounded;
		// Past the coyote time the first jump is gone and only the second one is left.
		if (numberOfJumps == 0 && !_groundedCheck.IsGrounded && _timeSinceGrounded > _coyoteTime)
			numberOfJumps = 1;
		if (numberOfJumps >= kMaxNumberOfJumps)
			return;
		var velocity = _rigidbody2D.velocity;
		velocity.y = numberOfJumps == 0 ? _jumpVelocity : _secondJumpVelocity;
		_rigidbody2D.velocity = velocity;
		IsJumping = true;
		_jumpReleased = false;
		NumberOfJumpsSinceGrounded = numberOfJumps;
		if (PlayerDidJumpEvent != null)
			PlayerDidJumpEvent (numberOfJumps);
		NumberOfJumpsSinceGrounded = numberOfJumps + 1;
	}

	private void Land () {
		_leftGround = false;
		NumberOfJumpsSinceGrounded = 0;
		if (IsJumping) {
			IsJumping = false;
			if (PlayerDidFinishJumpEvent != null)
				PlayerDidFinishJumpEvent ();
		}
	}
}
