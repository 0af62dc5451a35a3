/*
 * Runs the player's play state and death rules. Awake wires the component events and Start wires
 * the switch button. The controller raises PlayerDidHitDeadlyElementEvent in four cases: when the
 * player drops below y = 0, when it touches a surface whose tag is no color tag, when it is still
 * the wrong color as a grace timer for a wrong-color surface runs out, and when it switches to a
 * mismatched color while standing on ground and stays grounded past a second grace timer. Leaving
 * Playing disables movement, jump and color; Dead also freezes the body and hides _character.
 */
using UnityEngine;
using System;
using ExtensionMethods;

[RequireComponent(typeof(PlayerMovement))]
[RequireComponent(typeof(LateColorSwitchBoost))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(PlayerColor))]
[RequireComponent(typeof(GroundedCheck))]
[RequireComponent(typeof(PlayerJump))]
public class PlayerController : MonoBehaviour {

	//------------------------------------------------//

	public event Action PlayerDidTeleportEvent;
	public event Action<PlayerController> PlayerDidHitDeadlyElementEvent;
	public event Action PlayerDidPerformLateColorSwitchBoostEvent;

	//------------------------------------------------//

	public enum PlayerStateEnum {
		Undefined = 0,
		Playing,
		Dead,
		Finished
	}

	public PlayerStateEnum PlayerState {
		get { return _playerState; }
		set {
			// Setting the current state again does nothing, so the disabling below runs once per
			// change of state.
			if (_playerState == value) return;
			switch (value) {
			// Playing only records the state; it turns nothing back on that Dead or Finished
			// switched off.
			case PlayerStateEnum.Playing:
				break;
			case PlayerStateEnum.Dead:
				this.enabled = false;
				_playerMovement.enabled = false;
				_playerJump.enabled = false;
				_playerColor.enabled = false;
				// Only Dead makes the body kinematic and hides the character; Finished leaves both
				// as they are.
				_rigidbody2D.isKinematic = true;
				_character.SetActive(false);
				break;
			case PlayerStateEnum.Finished:
				this.enabled = false;
				_playerMovement.enabled = false;
				_playerJump.enabled = false;
				_playerColor.enabled = false;
				break;
			}
			_playerState = value;
		}
	}

	public bool ColorSwitchWasUsed { get; private set; }

	//------------------------------------------------//
	//                   INTERNAL                     //
	//------------------------------------------------//

	public GroundDeathEffect _groundDeathEffect;
	public AreaDetector _areaDetector;
	public GameObject _character;

	private PlayerColor _playerColor;
	private GroundedCheck _groundedCheck;
	private PlayerMovement _playerMovement;
	private PlayerJump _playerJump;
	private Rigidbody2D _rigidbody2D;
	private Transform _transform;
	/// <summary>
	/// Read in Awake; restored when a no-gravity area is left and at the end of the pause after a
	/// teleport.
	/// </summary>
	private float _originalGravityScale;
	private LateColorSwitchBoost _lateColorSwitchBoost;
	private PlayerStateEnum _playerState;
	/// <summary>
	/// Color demanded by the last wrong-color surface touched. It is checked against the current
	/// color when _mustHaveThisColorTimer crosses zero.
	/// </summary>
	private ChameleonColor _mustHaveThisColor;
	private float _mustHaveThisColorTimer;
	/// <summary>
	/// Positive while a color switch has left the player on mismatched ground;
	/// HandleNotGroundedEvent zeroes it, which cancels the pending death.
	/// </summary>
	private float _mustBeNotGroundedTimer;

	/// <summary>
	/// Grace periods in seconds: the first for touching wrong-color ground, the second for
	/// switching to a mismatched color while on ground.
	/// </summary>
	public float _deadlyHitTimeTolerance = 0.05f;
	public float _switchOnGroundTolerance = 0.05f;

	private void Awake () {
		#region Null Checks
		Check.Null (_groundDeathEffect);
		Check.Null (_areaDetector);
		Check.Null (_character);
		#endregion
		_transform = transform;
		_rigidbody2D = GetComponent<Rigidbody2D> ();
		_playerColor = GetComponent<PlayerColor> ();
		_groundedCheck = GetComponent<GroundedCheck> ();
		_playerMovement = GetComponent<PlayerMovement> ();
		_playerJump = GetComponent<PlayerJump> ();
		_lateColorSwitchBoost = GetComponent<LateColorSwitchBoost> ();
		_areaDetector.AreaTypeMaskDidChangeEvent += HandleAreaTypeMaskDidChangeEvent;
		_playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;
		_groundedCheck.GroundCollisionEnterEvent += HandleGroundCollisionEnterEvent;
		_groundedCheck.NotGroundedEvent += HandleNotGroundedEvent;
		_lateColorSwitchBoost.LateColorSwitchBoostEvent += HandleLateColorSwitchBoostEvent;
		_originalGravityScale = _rigidbody2D.gravityScale;
	}

	private void Start () {
		GameControlsManager.Instance.SwitchButtonWasPressedEvent += HandleSwitchButtonWasPressedEvent;
	}

	private void FixedUpdate () {
		if (_playerState == PlayerStateEnum.Playing) {
			// Falling below world y = 0 is deadly; the effect uses Vector3.up as its normal rather
			// than a ground normal.
			if (_transform.position.y < 0) {
				_groundDeathEffect.Present (_playerColor.CurrentColor, _rigidbody2D.position, Vector3.up, _rigidbody2D.velocity);
				if (PlayerDidHitDeadlyElementEvent != null)
					PlayerDidHitDeadlyElementEvent (this);
			}
			// Fires only on the step where the timer crosses zero. With tolerance 0.05 and
			// fixedDeltaTime 0.02, the checks see 0.05, 0.03 and 0.01, and 0.01 - 0.02 <= 0
			// triggers on the third step. No death follows if the color matches by then.
			if (_mustHaveThisColor != ChameleonColor.Undefined && _mustHaveThisColor != _playerColor.CurrentColor && _mustHaveThisColorTimer > 0 && _mustHaveThisColorTimer - Time.fixedDeltaTime <= 0) {
				_groundDeathEffect.Present (_playerColor.CurrentColor, _rigidbody2D.position, _groundedCheck.GroundNormal, _rigidbody2D.velocity);
				if (PlayerDidHitDeadlyElementEvent != null)
					PlayerDidHitDeadlyElementEvent (this);
			}
			if (_mustBeNotGroundedTimer > 0) {
				// Unlike the color timer, this one is decremented before its check.
				_mustBeNotGroundedTimer -= Time.fixedDeltaTime;
				if (_mustBeNotGroundedTimer <= 0) {
					_groundDeathEffect.Present (_playerColor.CurrentColor, _rigidbody2D.position, _groundedCheck.GroundNormal, _rigidbody2D.velocity);
					if (PlayerDidHitDeadlyElementEvent != null)
						PlayerDidHitDeadlyElementEvent (this);
				}
			}
			// Decremented even when no window is running, so it keeps sinking below zero. The
			// collision handler only restarts it when it is at or below zero.
			_mustHaveThisColorTimer -= Time.fixedDeltaTime;
		}
	}

	//------------------------------------------------//

	private void HandleLateColorSwitchBoostEvent () {
		if (PlayerDidPerformLateColorSwitchBoostEvent != null)
			PlayerDidPerformLateColorSwitchBoostEvent ();
	}

	private void HandleSwitchButtonWasPressedEvent () {
		if (_playerState == PlayerStateEnum.Playing) {
			ColorSwitchWasUsed = true;
			_playerColor.SwitchColor ();
		}
	}

	private void HandleAreaTypeMaskDidChangeEvent (AreaAffector.AreaTypeEnum areaTypeMask) {
		// Each bit is tested on its own, so a mask with several bits applies all of them. A zero
		// mask restores friction, acceleration and the original gravity scale.
		_playerMovement.DisableFriction = (areaTypeMask & AreaAffector.AreaTypeEnum.NoFriction) != 0;
		_playerMovement.DisableAcceleration = (areaTypeMask & AreaAffector.AreaTypeEnum.NoAcceleration) != 0;
		_rigidbody2D.gravityScale = (areaTypeMask & AreaAffector.AreaTypeEnum.NoGravity) != 0 ? 0 : _originalGravityScale;
	}

	private void HandlePlayerColorDidChangeEvent (ChameleonColor chameleonColor, bool initialChange) {
		if (_playerState == PlayerStateEnum.Playing) {
			var groundTag = _groundedCheck.GroundTag;
			if (groundTag != null) {
				// A window starts only on a surface whose normal is more than 90 degrees from
				// gravity, which means floors and slopes but not walls or ceilings. It also needs
				// no window already running, so repeated switches do not extend the deadline.
				if (!_playerColor.DoesTagMatchesPlayerColor (groundTag) && Vector2.Angle (_groundedCheck.GroundNormal, Physics2D.gravity) > 90 && _mustBeNotGroundedTimer <= 0) {
					_mustBeNotGroundedTimer = _switchOnGroundTolerance;
				}
			}
		}
	}

	private void HandleGroundCollisionEnterEvent (CastHitInfo2D castHitInfo, Vector2 prevRigidbody2DVelocity) {
		if (_playerState == PlayerStateEnum.Playing) {
			var hitGO = castHitInfo.gameObject;
			// A matching tag is harmless and a tag with no color is deadly at once. A tag of the
			// other color starts a window in which the player must take that surface's color.
			if (!_playerColor.DoesTagMatchesPlayerColor (hitGO.tag)) {
				if (_playerColor.TagIsNotAColorTag (hitGO.tag)) {
					_groundDeathEffect.Present (_playerColor.CurrentColor, _rigidbody2D.position, _groundedCheck.GroundNormal, _rigidbody2D.velocity);
					if (PlayerDidHitDeadlyElementEvent != null)
						PlayerDidHitDeadlyElementEvent (this);
				} else {
					_mustHaveThisColor = _playerColor.ColorForTag (hitGO.tag);
					// A running window is not restarted. A second wrong-color hit inside it keeps
					// the earlier deadline but replaces the required color.
					if (_mustHaveThisColorTimer <= 0)
						_mustHaveThisColorTimer = _deadlyHitTimeTolerance;
				}
			}
		}
	}

	private void HandleNotGroundedEvent () {
		_mustBeNotGroundedTimer = 0;
	}

	public void MoveToStartPos (Vector3 pos) {
		// Sets the position only: no teleport event is raised and movement is not paused.
		_rigidbody2D.position = pos;
	}

	public void TeleportToPosition (Vector3 pos, ChameleonColor? chameleonColor) {
		_rigidbody2D.position = pos;
		if (PlayerDidTeleportEvent != null)
			PlayerDidTeleportEvent ();
		// A null color keeps the current color but still pauses movement and gravity.
		this.StartUniqueCoroutine (SwitchColorAndWait, chameleonColor);
	}

	public void SwitchColorToColor (ChameleonColor chameleonColor) {
		_playerColor.SetColor (chameleonColor);
	}

	private System.Collections.IEnumerator SwitchColorAndWait (ChameleonColor? chameleonColor) {
		_playerMovement.enabled = false;
		_rigidbody2D.gravityScale = 0;
		_rigidbody2D.velocity = Vector2.zero;
		// The color change is deferred to the end of the current frame.
		yield return new WaitForEndOfFrame ();
		if (chameleonColor.HasValue)
			_playerColor.SetColor (chameleonColor.Value);
		yield return new WaitForSeconds (0.15f); // in this seconds we smooth the starting moving
		// Movement and gravity come back only after the wait, restoring gravityScale to the value
		// read in Awake.
		_playerMovement.enabled = true;
		_rigidbody2D.gravityScale = _originalGravityScale;
	}
}
