/*
 * Detects ground by casting a circle at the Rigidbody2D every physics step instead of using
 * collision callbacks. The latest contact's point, normal, tag and object are kept in
 * _castHitInfo2D. It raises GroundCollisionEnterEvent when the touched object changes and
 * NotGroundedEvent when contact is lost.
 */
using System;
using UnityEngine;

/// <summary>
/// Check if the player is on ground. Checks divide if the ground is relevant for the player color.
/// Calls events for such situation, that other behaviours can react on ground collision.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class GroundedCheck : MonoBehaviour
{
    public event Action<CastHitInfo2D, Vector2> GroundCollisionEnterEvent;
    public event Action NotGroundedEvent;

    [SerializeField] private LayerMask _groundLayerMask;
    [SerializeField] private float _radius = 0.075f;

    private Rigidbody2D _rigidbody2D;

    private RaycastHit2D[] _raycastHits = new RaycastHit2D[8];
    private CastHitInfo2D _castHitInfo2D = new CastHitInfo2D();
    private Vector2 _prevRigidbody2DVelocity;
    private int _numberOfTouchingGrounds;

    public bool IsGrounded
    {
        get { return _numberOfTouchingGrounds > 0; }
    }

    public Vector2 GroundNormal
    {
        get { return _castHitInfo2D.normal; }
    }

    public string GroundTag
    {
        get { return (IsGrounded) ? (_castHitInfo2D.colliderTag) : (null); }
    }

    public Vector2 GroundHitPos
    {
        get { return _castHitInfo2D.pos; }
    }

    private void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        // Hits go into the reused eight-slot buffer, and the return value is how many were stored.
        int colliderHits = Physics2D.CircleCastNonAlloc(_rigidbody2D.position, _radius, Vector2.zero, _raycastHits, _radius * 2, _groundLayerMask.value);

        // Clearing the object when contact ends lets a later landing on the same object raise the
        // enter event again.
        if (colliderHits == 0 && _numberOfTouchingGrounds > 0)
        {
            _castHitInfo2D.gameObject = null;
            if (NotGroundedEvent != null)
            {
                NotGroundedEvent();
            }
        }
        else if (colliderHits > 0)
        {
            // Only the last stored hit is examined. Its point, normal and tag are refreshed only
            // when its object changes, so while resting on one object they keep their values from
            // first contact.
            GameObject currentCollidedGo = _raycastHits[colliderHits - 1].collider.gameObject;
            if (currentCollidedGo != _castHitInfo2D.gameObject)
            {
                _castHitInfo2D.pos = _raycastHits[colliderHits - 1].point;
                _castHitInfo2D.normal = _raycastHits[colliderHits - 1].normal;
                _castHitInfo2D.colliderTag = currentCollidedGo.tag;
                _castHitInfo2D.gameObject = currentCollidedGo;
                
                if (GroundCollisionEnterEvent != null)
                {
                    GroundCollisionEnterEvent(_castHitInfo2D, _prevRigidbody2DVelocity);
                }
            }
        }

        _numberOfTouchingGrounds = colliderHits;
        // This is stored after the checks, so the enter event receives the velocity from the step
        // before contact, not the one after impact.
        _prevRigidbody2DVelocity = _rigidbody2D.velocity;
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, _radius);
    }
}
