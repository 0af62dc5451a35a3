/*
 * Emits one particle at the player's position whenever PlayerJump reports a jump. One particle
 * system is used for a jump from the ground and another for later jumps. The emit parameters are
 * built once in Start from the configured size, lifetime and colour, and only their position
 * changes per jump.
 */
using UnityEngine;

public class JumpingEffect : MonoBehaviour {
    [SerializeField]
    private ParticleSystem _jump0PS;
    [SerializeField]
    private ParticleSystem _jump1PS;
    [SerializeField]
    private float _jump0ParticleSize = 1.0f;
    [SerializeField]
    private float _jump1ParticleSize = 1.0f;
    [SerializeField]
    private float _lifeTime = 1.0f;
    [SerializeField]
    private Color _color = Color.white;
    [SerializeField]
    private PlayerJump _playerJump = null;
    [SerializeField]
    private Transform _playerTransform = null;

    private ParticleSystem.EmitParams _emitParams0;
    private ParticleSystem.EmitParams _emitParams1;

    void Start () {
        _playerJump.PlayerDidJumpEvent += HandlePlayerDidJumpEvent;
        _emitParams0 = new ParticleSystem.EmitParams {
            startSize = _jump0ParticleSize,
            startLifetime = _lifeTime,
            startColor = _color,
        };
        _emitParams1 = new ParticleSystem.EmitParams {
            startSize = _jump1ParticleSize,
            startLifetime = _lifeTime,
            startColor = _color,
        };
    }

    void HandlePlayerDidJumpEvent(int numberOfJumpsSinceGrounded) {
        // Reads the PlayerJump property NumberOfJumpsSinceGrounded at the time of the event; zero
        // selects the first system.
        if (_playerJump.NumberOfJumpsSinceGrounded == 0) {
            _emitParams0.position = _playerTransform.position;
            _jump0PS.Emit(_emitParams0, 1);
        } else {
            _emitParams1.position = _playerTransform.position;
            _jump1PS.Emit(_emitParams1, 1);
        }
    }
}
