/*
 * Tracks ground contact through 2D collision callbacks by counting touching colliders on the
 * ground layers. Enter increments the count, records the first contact point, and raises
 * GroundCollisionEnterEvent with the previous step's velocity. Exit decrements the count and
 * raises NotGroundedEvent when it reaches zero. FixedUpdate forces the ungrounded state when no
 * Enter or Stay callback has reset the counter for several steps.
 */
using System;
using UnityEngine;
using ExtensionMethods;

/// <summary>
/// Check if the player is on ground. Checks divide if the ground is relevant for the player color.
/// Calls events for such situation, that other behaviours can react on ground collision.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class GroundedCheckOld : MonoBehaviour
{
    public event Action<Collision2D, Vector2> GroundCollisionEnterEvent;
    public event Action NotGroundedEvent;

    [SerializeField] private LayerMask _groundLayerMask;
    [SerializeField] private CircleCollider2D _playerCollider;

    private Rigidbody2D _rigidbody2D;

    private Vector2 _prevRigidbody2DVelocity;
    private ContactPoint2D _contactPoint;

    private string _groundTag;
    private int _numberOfTouchingGrounds;
    private int _noCollisionCounter;
    private GameObject _lastCollidedGameObject;

    /// <summary>
    /// Starts true, so the fallback does not report ungrounded before the first landing.
    /// </summary>
    private bool _notGroundedEventWasReported = true;

    public bool IsGrounded
    {
        get { return _numberOfTouchingGrounds > 0; }
    }

    public Vector2 GroundNormal
    {
        get { return _contactPoint.normal; }
    }

    public string GroundTag
    {
        get { return (IsGrounded) ? (_groundTag) : (null); }
    }

    public Vector2 GroundHitPos
    {
        get { return _contactPoint.point; }
    }

    private void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        GameObject go = coll.gameObject;
        if (_groundLayerMask.ContainsLayer(go.layer))
        {
            // Only the first contact of the collision is kept for GroundNormal and GroundHitPos.
            _contactPoint = coll.contacts[0];

            // The tag is reread only when the touched object changes. It persists after leaving,
            // but GroundTag returns null while the count is zero.
            if (_lastCollidedGameObject != go)
            {
                _groundTag = go.tag;
                _lastCollidedGameObject = go;
            }

            _noCollisionCounter = 0;
            _numberOfTouchingGrounds++;
            _notGroundedEventWasReported = false;

            if (GroundCollisionEnterEvent != null)
            {
                GroundCollisionEnterEvent(coll, _prevRigidbody2DVelocity);
            }
        }
    }

    private void OnCollisionStay2D(Collision2D coll)
    {
        GameObject go = coll.gameObject;
        if (_groundLayerMask.ContainsLayer(go.layer))
        {
            _noCollisionCounter = 0;

            if (_lastCollidedGameObject != go)
            {
                _groundTag = go.tag;
                _lastCollidedGameObject = go;
            }
        }
    }

    private void OnCollisionExit2D(Collision2D coll)
    {
        GameObject go = coll.gameObject;
        if (_groundLayerMask.ContainsLayer(go.layer))
        {
            _numberOfTouchingGrounds--;


            // With two overlapping grounds, leaving one keeps the count at 1 and raises nothing.
            if (_numberOfTouchingGrounds == 0)
            {
                _notGroundedEventWasReported = true;
                if (NotGroundedEvent != null)
                {
                    NotGroundedEvent();
                }
            }
        }
    }

    // In case, that something went wrong
    private void FixedUpdate()
    {
        _prevRigidbody2DVelocity = _rigidbody2D.velocity;

        // Enter and Stay reset the counter; otherwise it grows by one each step. After three steps
        // without a reset it reads 3, so the next check zeroes the count and reports once, until a
        // new Enter clears the flag.
        if (_noCollisionCounter > 2 && !_notGroundedEventWasReported)
        {
            _notGroundedEventWasReported = true;
            _numberOfTouchingGrounds = 0;

            if (NotGroundedEvent != null)
            {
                NotGroundedEvent();
            }
        }
        _noCollisionCounter++;
    }
}
