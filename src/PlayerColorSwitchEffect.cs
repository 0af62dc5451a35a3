/*
 * Emits one large particle at the player on each color switch, skipping changes flagged as
 * initial. Awake copies size, lifetime and color into the emit parameters once, so later edits to
 * them have no effect.
 */
using UnityEngine;

public class PlayerColorSwitchEffect : MonoBehaviour
{
    [SerializeField] private PlayerColor _playerColor;
    [SerializeField] private ParticleSystem _switchPS;
    [SerializeField] private Rigidbody2D _playerRigidbody2D;

    [SerializeField] private float _size = 3f;
    [SerializeField] private float _lifeTime = 0.5f;
    [SerializeField] private Color _color = new Color(1f, 1f, 1f, 0.6f);

    private ParticleSystem.EmitParams _emitParams;

    private void Awake()
    {
        Check.Null(_playerColor);
        Check.Null(_switchPS);
        Check.Null(_playerRigidbody2D);

        _emitParams = new ParticleSystem.EmitParams();
        _emitParams.startSize = _size;
        _emitParams.startLifetime = _lifeTime;
        _emitParams.startColor = _color;

        _playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;
    }

    private void HandlePlayerColorDidChangeEvent(ChameleonColor chameleonColor, bool initialChange)
    {
        if (initialChange)
        {
            return;
        }
        _emitParams.position = _playerRigidbody2D.position;
        // The particle starts at the body's position with 90% of its velocity, so it drifts with
        // the player and falls slightly behind.
        _emitParams.velocity = _playerRigidbody2D.velocity * 0.9f;
        _switchPS.Emit(_emitParams, 1);
    }
}
