/*
 * On each GroundedCheck ground-enter event, emits dust scaled by landing force and spawns debris
 * in the player's current color.
 */
using UnityEngine;

/// <summary>
/// Particle Effect on every land.
/// </summary>
public class GroundHitEffect : MonoBehaviour
{
    [SerializeField] private PlayerColor _playerColor;
    [SerializeField] private GroundedCheck _groundedCheck;
    [SerializeField] private ParticleSystem _particleSystem;
    [SerializeField] private GroundHitDebrisManager _groundHitDebrisManager;
    
    private void Awake()
    {
        Check.Null(_playerColor);
        Check.Null(_groundedCheck);
        Check.Null(_particleSystem);
        Check.Null(_groundHitDebrisManager);

        _groundedCheck.GroundCollisionEnterEvent += HandleGroundCollisionEnterEvent;
    }

    private void HandleGroundCollisionEnterEvent(CastHitInfo2D castHitInfo, Vector2 prevRigidbody2DVelocity)
    {
        Vector3 pos = castHitInfo.pos;
        Vector3 normal = castHitInfo.normal;

        // Landing force is the previous step's velocity along the contact normal. Falling at (3,
        // -4) onto flat ground gives 4, which emits floor((4 - 0.3) * 2) = 7 particles. An impact
        // of 0.5 gives floor(0.4) = 0.
        float impactVelocity = Mathf.Abs(Vector2.Dot(prevRigidbody2DVelocity, normal));

        _particleSystem.transform.position = pos + normal * 0.05f;
        _particleSystem.Emit(Mathf.FloorToInt((impactVelocity - 0.3f) * 2));
        
        _groundHitDebrisManager.SpawnGroundDebris(_playerColor.CurrentColor, pos, normal, impactVelocity, prevRigidbody2DVelocity);
    }
}
