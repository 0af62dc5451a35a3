/*
 * Emits one particle at the player's position each time SpeedUpPickupPlayerBoost raises
 * SkatingDidFinishEvent. Start asserts the references, builds the emit parameters once from the
 * configured size, lifetime and colour, and subscribes. Only the position changes per emission.
 */
using UnityEngine;

public class SkatingRunningSwitchEffect : MonoBehaviour {
    [SerializeField]
    private SpeedUpPickupPlayerBoost _speedUpPickupPlayerBoost = null;
    [SerializeField]
    private ParticleSystem _switchToRunningPS;
    [SerializeField]
    private float _switchToRunningParticleSize = 2.0f;
    [SerializeField]
    private float _switchToRunningParticleLifeTime = 1.0f;
    [SerializeField]
    private Color _switchToRunningParticleColor = Color.white;
    [SerializeField]
    private Transform _playerTransform = null;

    private ParticleSystem.EmitParams _emitParams;

    private void Start () {
        Check.Null(_playerTransform);
        Check.Null(_switchToRunningPS);
        Check.Null(_speedUpPickupPlayerBoost);
        _emitParams = new ParticleSystem.EmitParams {
            startSize = _switchToRunningParticleSize,
            startLifetime = _switchToRunningParticleLifeTime,
            startColor = _switchToRunningParticleColor,
        };
        _speedUpPickupPlayerBoost.SkatingDidFinishEvent += HandleSkatingDidFinishEvent;
    }

    private void HandleSkatingDidFinishEvent() {
        _emitParams.position = _playerTransform.position;
        _switchToRunningPS.Emit(_emitParams, 1);
    }
}
