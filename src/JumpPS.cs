/*
 * Emits one particle at the player's position each time PlayerJump raises its jump event.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class JumpPS : MonoBehaviour
{
    public PlayerJump _playerJump;
    public Transform _playerTransform;

    private ParticleSystem _particleSystem;

    void Start()
    {
        _particleSystem = GetComponent<ParticleSystem>();
        
        // The handler uses _particleSystem, so the component is fetched before subscribing.
        _playerJump.PlayerDidJumpEvent += (numberOfJumpsFromLastGround) =>
        {
            _particleSystem.transform.position = _playerTransform.position;
            _particleSystem.Emit(1);
        };
    }
}
