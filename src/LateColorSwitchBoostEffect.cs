/*
 * On each LateColorSwitchBoostEvent, starts a coroutine that runs for _duration seconds of fixed
 * steps. It emits a white particle near the player on every third step, placed ahead along the
 * player's velocity and launched in a random direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LateColorSwitchBoostEffect : MonoBehaviour {
    [SerializeField]
    private ParticleSystem _particleSystem;
    [SerializeField]
    private LateColorSwitchBoost _lateColorSwitchBoost;
    [SerializeField]
    private Rigidbody2D _playerRigidbody2D;
    [SerializeField]
    private float _size = 4.0f;
    [SerializeField]
    private float _lifeTime = 0.8f;
    [SerializeField]
    private float _offsetXMul = 0.1f;
    [SerializeField]
    private float _duration = 0.2f;

    private ParticleSystem.EmitParams _emitParams;

    private void Start() {
        Check.Null(_particleSystem);
        Check.Null(_lateColorSwitchBoost);
        Check.Null(_playerRigidbody2D);
        _emitParams = new ParticleSystem.EmitParams {
            startSize = _size,
            startLifetime = _lifeTime,
            startColor = Color.white,
        };
        _lateColorSwitchBoost.LateColorSwitchBoostEvent += HandleLateColorSwitchBoostEvent;
    }

    private void HandleLateColorSwitchBoostEvent() {
        StartCoroutine(SpawnParticles());
    }

    private IEnumerator SpawnParticles() {
        float elapsedTime = 0.0f;
        // Cycles through 0, 1 and 2, so emission happens on every third fixed step, starting with
        // the first.
        float count = 0.0f;
        while (elapsedTime < _duration) {
            if (count == 0.0f) {
                // E.g. a velocity of (20, 0) with _offsetXMul 0.1 places the particle 2 units
                // ahead on X.
                _emitParams.position = _playerRigidbody2D.position + _playerRigidbody2D.velocity * _offsetXMul;
                _emitParams.velocity = UnityEngine.Random.onUnitSphere;
                _particleSystem.Emit(_emitParams, 1);
            }
            count = (count + 1) % 3;
            // Time is counted in fixed steps; with a 0.02 s step and the 0.2 s default that is
            // about ten steps, so about four particles.
            elapsedTime += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
    }
}
