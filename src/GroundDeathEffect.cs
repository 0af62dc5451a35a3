/*
 * Plays a one-shot ground-death burst on request: ten smoke particles and five displacement
 * particles at the contact, plus colored debris from GroundHitDebrisManager.
 */
using UnityEngine;

public class GroundDeathEffect : MonoBehaviour
{
    public GroundHitDebrisManager _groundHitDebrisManager;
    public ParticleSystem _displacementPS;
    public ParticleSystem _smokePS;

    void Awake()
    {
        Check.Null(_groundHitDebrisManager);
        Check.Null(_displacementPS);
        Check.Null(_smokePS);
    }

    public void Present(ChameleonColor playerColor, Vector3 pos, Vector3 normal, Vector2 prevRigidbody2DVelocity)
    {
        _smokePS.transform.position = pos + normal * 0.05f + new Vector3(0.08f, 0f, 0f);
        _smokePS.Emit(10);

        _displacementPS.transform.position = pos + normal * 0.05f;
        // Faces the displacement emitter along the surface normal; the smoke sits 0.08 further
        // along x.
        _displacementPS.transform.LookAt(pos + normal);
        _displacementPS.Emit(5);

        _groundHitDebrisManager.SpawnGroundDebris(playerColor, pos, normal, 7f, Vector3.zero);
    }
}
