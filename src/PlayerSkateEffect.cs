/*
 * Emits skate particles each physics step. It uses the flying system while jumping in the air and
 * the ground system while grounded on slopes under 45 degrees. Particles are tinted by the
 * player's color and shift toward _highSpeedColor as speed rises. They are spaced at a fixed time
 * interval along the path between the previous and current body positions, shifted by the anchor
 * offset measured in Update.
 */
using UnityEngine;

public class PlayerSkateEffect : MonoBehaviour {

	[SerializeField] private ParticleSystem _flyingParticleSystem = null;
	[SerializeField] private ParticleSystem _groundParticleSystem = null;
	[SerializeField] private Rigidbody2D _playerRigidbody2D = null;
	[SerializeField] private Transform _anchorTransform = null;

	[SerializeField] private GroundedCheck _groundedCheck = null;
	[SerializeField] private PlayerJump _playerJump = null;
	[SerializeField] private PlayerColor _playerColor = null;

	/// <summary>
	/// Only these materials' colors are read, once in Awake.
	/// </summary>
	[SerializeField] private Material _blueMaterial = null;
	[SerializeField] private Material _redMaterial = null;

	//------------------------------------------------//

	private enum SkateParticlesType {
		None,
		Red,
		Blue,
		RedGround,
		BlueGround
	}

	//------------------------------------------------//

	[SerializeField] private float _particleGenerationInterval = 0.005f;
	/// <summary>
	/// The tint blend is clamp01((speed + _colorSpeedOffset) * _colorSpeedMul). With the defaults
	/// -1 and 1, a speed of 1 or less gives the plain color, 1.5 gives halfway, and 2 or more gives
	/// _highSpeedColor.
	/// </summary>
	[SerializeField] private float _colorSpeedOffset = -1f;
	[SerializeField] private float _colorSpeedMul = 1f;
	[SerializeField] private Color _highSpeedColor = Color.white;

	private SkateParticlesType _skateParticlesType;
	private Vector2 _prevPlayerRigidbody2DPos;
	private Color _blueColor;
	private Color _redColor;
	private Vector3 _emitOffset;
	/// <summary>
	/// Time within the current step at which the next particle is due, carried between steps so the
	/// spacing stays even.
	/// </summary>
	private float _accumulator;
	private ParticleSystem.EmitParams _flyingPSEmitParams;
	private ParticleSystem.EmitParams _groundPSEmitParams;

	//------------------------------------------------//

	private void Awake () {
		#region Null Checks
		Check.Null (_flyingParticleSystem);
		Check.Null (_groundParticleSystem);
		Check.Null (_anchorTransform);
		Check.Null (_playerJump);
		Check.Null (_playerColor);
		Check.Null (_blueMaterial);
		Check.Null (_redMaterial);
		#endregion
		_blueColor = _blueMaterial.color;
		_redColor = _redMaterial.color;
		_flyingPSEmitParams = new ParticleSystem.EmitParams () {
			axisOfRotation = new Vector3 (0f, 0f, -1f),
			startColor = Color.white,
			startLifetime = 0.7f
		};
		_groundPSEmitParams = new ParticleSystem.EmitParams () {
			axisOfRotation = new Vector3 (0f, 0f, -1f),
			startColor = Color.white,
			startLifetime = 0.6f
		};
		_prevPlayerRigidbody2DPos = _playerRigidbody2D.position;
	}

	private void Update () {
		// Measured once per rendered frame and reused by every FixedUpdate until the next Update.
		_emitOffset = _anchorTransform.position - ((Vector3)_playerRigidbody2D.position);
	}

	private void FixedUpdate () {
		var deltaTime = Time.fixedDeltaTime;
		// Check what type of particle system we should use
		if (_playerJump.IsJumping && !_groundedCheck.IsGrounded) {
			// Any color other than Blue uses the red variant.
			_skateParticlesType = _playerColor.CurrentColor == ChameleonColor.Blue ? SkateParticlesType.Blue : SkateParticlesType.Red;
		} else if (_groundedCheck.IsGrounded &&
			Vector2.Angle (_groundedCheck.GroundNormal, Vector2.up) < 45f) {
			_skateParticlesType = _playerColor.CurrentColor == ChameleonColor.Blue ? SkateParticlesType.BlueGround : SkateParticlesType.RedGround;
		} else {
			// Falling without a jump, or standing on ground of 45 degrees or steeper, emits
			// nothing.
			_skateParticlesType = SkateParticlesType.None;
		}
		switch (_skateParticlesType) {
		case SkateParticlesType.Blue:
			_flyingPSEmitParams.startColor = Color.Lerp (_blueColor, _highSpeedColor, Mathf.Clamp01 ((_playerRigidbody2D.velocity.magnitude + _colorSpeedOffset) * _colorSpeedMul));
			break;
		case SkateParticlesType.Red:
			_flyingPSEmitParams.startColor = Color.Lerp (_redColor, _highSpeedColor, Mathf.Clamp01 ((_playerRigidbody2D.velocity.magnitude + _colorSpeedOffset) * _colorSpeedMul));
			break;
		case SkateParticlesType.BlueGround:
			_groundPSEmitParams.startColor = Color.Lerp (_blueColor, _highSpeedColor, Mathf.Clamp01 ((_playerRigidbody2D.velocity.magnitude + _colorSpeedOffset) * _colorSpeedMul));
			break;
		case SkateParticlesType.RedGround:
			_groundPSEmitParams.startColor = Color.Lerp (_redColor, _highSpeedColor, Mathf.Clamp01 ((_playerRigidbody2D.velocity.magnitude + _colorSpeedOffset) * _colorSpeedMul));
			break;
		}
		// Emitting
		while (_accumulator < deltaTime) {
			if (_skateParticlesType == SkateParticlesType.Blue ||
				_skateParticlesType == SkateParticlesType.Red) {
				// Normal
				_flyingPSEmitParams.startSize = Random.Range (0.3f, 0.4f);
				_flyingPSEmitParams.rotation = Random.Range (-90f, 90f);
				// accumulator / deltaTime is the fraction of the step, so particles spread between
				// last step's position and this one.
				var emitPos = (Vector3)Vector2.Lerp (_prevPlayerRigidbody2DPos, _playerRigidbody2D.position, _accumulator / deltaTime) + _emitOffset;
				emitPos.z = Random.Range (-0.05f, 0.05f);
				_flyingPSEmitParams.position = emitPos;
				_flyingParticleSystem.Emit (_flyingPSEmitParams, 1);
			} else if (_skateParticlesType == SkateParticlesType.BlueGround ||
				_skateParticlesType == SkateParticlesType.RedGround) {
				// Ground
				if (_playerRigidbody2D.velocity.x > 1.5f) {
					var rnd = Random.Range (0.4f, 1f);
					_groundPSEmitParams.startLifetime = rnd * 0.7f;
					_groundPSEmitParams.startSize = Random.Range (0.1f, 0.2f);
					_groundPSEmitParams.rotation = Random.Range (-90f, 90f);
					// One random factor in 0.4..1 scales lifetime, sideways speed (30% of the
					// player's x velocity) and upward speed together; the lifetime here overrides
					// the 0.6 set in Awake.
					_groundPSEmitParams.velocity = new Vector3 (_playerRigidbody2D.velocity.x * 0.3f * rnd, rnd);
					var emitPos = (Vector3)Vector2.Lerp (_prevPlayerRigidbody2DPos, _playerRigidbody2D.position, _accumulator / deltaTime) + _emitOffset;
					emitPos.z = Random.Range (-0.05f, 0.05f);
					_groundPSEmitParams.position = emitPos;
					_groundParticleSystem.Emit (_groundPSEmitParams, 1);
				}
			}
			_accumulator += _particleGenerationInterval;
		}
		// Any overshoot past the step end carries into the next step as a small remainder.
		_accumulator -= deltaTime;
		// Saved after emitting so the next step interpolates from here.
		_prevPlayerRigidbody2DPos = _playerRigidbody2D.position;
	}
}
