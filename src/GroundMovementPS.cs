/*
 * Emits a trail of single particles under the player while grounded. Awake builds the emit
 * parameters once, and each physics step changes only their position.
 */
using UnityEngine;

/// <summary>
/// Particle Effect when the player is on ground and moves.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class GroundMovementPS : MonoBehaviour
{
    [SerializeField] private GroundedCheck _groundCheck;

    private ParticleSystem _particleSystem;
    private int _numberOfConsecutivePossiteveGroundChecks;
    private ParticleSystem.EmitParams _emitParams;

    private void Awake()
    {
        _particleSystem = GetComponent<ParticleSystem>();

        _emitParams = new ParticleSystem.EmitParams();
        _emitParams.startSize = 1f;
        _emitParams.startLifetime = 0.7f;
        _emitParams.startColor = Color.white;
    }

    private void Start()
    {
        _particleSystem.Play();
    }

    private void FixedUpdate()
    {
        // Surfaces more than 40 degrees from up emit nothing. Each qualifying FixedUpdate emits
        // one particle 0.03 above the contact, along the normal.
        if (_groundCheck.IsGrounded && Vector3.Angle(_groundCheck.GroundNormal, Vector3.up) < 40)
        {
            _emitParams.position = _groundCheck.GroundHitPos + _groundCheck.GroundNormal * 0.03f;
            _particleSystem.Emit(_emitParams, 1);
        }
    }
}
