/*
 * Turns particle emission on while this object's renderer is visible and off otherwise, starting
 * with emission off at Awake. Particles already emitted are left to finish their lifetime.
 */
using UnityEngine;

public class EnableEmmisionOnVisible : MonoBehaviour {
    public ParticleSystem[] _particleSystems;

	void Awake () {
        Check.Null(GetComponent<Renderer>());
        for(int i = 0; i < _particleSystems.Length; i++) {
            // The emission module is a handle onto the particle system, so setting enabled on this
            // local copy takes effect.
            var emission = _particleSystems[i].emission;
            emission.enabled = false;
        }
    }

    void OnBecameVisible() {
        for (int i = 0; i < _particleSystems.Length; i++) {
            var emission = _particleSystems[i].emission;
            emission.enabled = true;
        }
    }

    void OnBecameInvisible() {
        for (int i = 0; i < _particleSystems.Length; i++) {
            var emission = _particleSystems[i].emission;
            emission.enabled = false;
        }
    }
}
