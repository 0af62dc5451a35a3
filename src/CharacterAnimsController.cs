/*
 * Drives the character's Animator from physics and gameplay state: each Update it reads the ground
 * contact and the Rigidbody2D velocity, smooths them, and writes the floor, ceiling, slope,
 * vertical-motion and running-speed parameters. Jump and skating changes arrive as events,
 * subscribed in OnEnable and removed in OnDisable. Awake caches the Animator and the parameter
 * hashes before any event or Update uses them.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class CharacterAnimsController : MonoBehaviour
{
    ///////////////////////////////////////////////
    /// Parameters

    [SerializeField] private float _jumpParamScale = 0.2f;
    [SerializeField] private float _velocitySmooth = 2f;
    [SerializeField] private float _normalXVelocity = 4f;

    [SerializeField] private GroundedCheck _groundCheck;
    [SerializeField] private PlayerJump _playerJump;
    [SerializeField] private Rigidbody2D _playerRigidBody;
    [SerializeField] private SpeedUpPickupPlayerBoost _speedUpPickupPlayerBoost;
    [SerializeField] private GameObject _skateGO;

    private Animator _animator;
    private int _jumpParamID;
    private int _floorGroundedID;
    private int _jumpID;
    private int _ceilingHitID;
    private int _skateAngleID;
    private int _switchToRunningID;
    private int _switchToSkatingID;
    private int _runningSpeedID;
    private int _runningCycleOffsetID;

    private float _smoothVelocityY;
    private float _smoothSkateAngle;

    private CharacterAnimTypeEnum _characterAnimType;

    public enum CharacterAnimTypeEnum
    {
        Undefined,
        Running,
        Skating
    }

    /// <summary>
    /// Write-only switch between running and skating. Setting the current value again does nothing,
    /// so a trigger fires only on a real change. Undefined is stored without touching the skate
    /// object or the animator.
    /// </summary>
    private CharacterAnimTypeEnum CharacterAnimType
    {
        set
        {
            if (_characterAnimType == value)
            {
                return;
            }
            if (value == CharacterAnimTypeEnum.Running)
            {
                _skateGO.SetActive(false);
                _animator.SetTrigger(_switchToRunningID);
            }
            else if (value == CharacterAnimTypeEnum.Skating)
            {
                _skateGO.SetActive(true);
                _animator.SetTrigger(_switchToSkatingID);
            }
            _characterAnimType = value;
        }
    }

    private void Awake()
    {
        Check.Null(_groundCheck);
        Check.Null(_playerJump);
        Check.Null(_playerRigidBody);
        Check.Null(_speedUpPickupPlayerBoost);

        _animator = GetComponent<Animator>();

        _jumpParamID = Animator.StringToHash("JumpParam");
        _floorGroundedID = Animator.StringToHash("FloorGrounded");
        _jumpID = Animator.StringToHash("Jump");
        _ceilingHitID = Animator.StringToHash("CeilingHit");
        _skateAngleID = Animator.StringToHash("SkateAngle");
        _switchToRunningID = Animator.StringToHash("SwitchToRunning");
        _switchToSkatingID = Animator.StringToHash("SwitchToSkating");
        _runningSpeedID = Animator.StringToHash("RunningSpeed");

        // 0.5 is the neutral SkateAngle, used for flat ground and while airborne.
        _smoothSkateAngle = 0.5f;
    }

    private void OnEnable()
    {
        _playerJump.PlayerDidJumpEvent += HandlePlayerDidJumpEvent;
        _speedUpPickupPlayerBoost.SkatingDidStartEvent += HandleSkatingDidStartEvent;
        _speedUpPickupPlayerBoost.SkatingDidFinishEvent += HandleSkatingDidFinishEvent;
    }
    private void OnDisable()
    {
        _playerJump.PlayerDidJumpEvent -= HandlePlayerDidJumpEvent;
        _speedUpPickupPlayerBoost.SkatingDidStartEvent -= HandleSkatingDidStartEvent;
        _speedUpPickupPlayerBoost.SkatingDidFinishEvent -= HandleSkatingDidFinishEvent;
    }

    private void Update()
    {
        bool onGround = false;
        bool onCeiling = false;
        if (_groundCheck.IsGrounded)
        {
            Vector2 groundNormal = _groundCheck.GroundNormal;
            float angle = Vector2.Angle(groundNormal, Vector2.up);
            // This is the angle between the contact normal and up. Below 46 degrees counts as
            // floor and above 120 as ceiling. Anything between, such as a wall, sets neither and
            // leaves the skate angle unchanged.
            onGround = angle < 46f;
            onCeiling = angle > 120f;

            if (onGround)
            {
                // The slope is mapped around 0.5 by the side the normal leans to. On a 30 degree
                // slope the target is about 0.83 when normal.x is negative and about 0.17
                // otherwise. At 45 degrees the clamp gives 1 or 0.
                if (groundNormal.x < 0)
                {
                    _smoothSkateAngle = Mathf.Lerp(_smoothSkateAngle, (Mathf.Clamp01(0.5f + angle / 90)), Time.deltaTime * 6);
                }
                else
                {
                    _smoothSkateAngle = Mathf.Lerp(_smoothSkateAngle, (Mathf.Clamp01(0.5f - angle / 90)), Time.deltaTime * 6);
                }
            }
        }
        else
        {
            _smoothSkateAngle = Mathf.Lerp(_smoothSkateAngle, (0.5f), Time.deltaTime * 6);
        }
        _animator.SetFloat(_skateAngleID, _smoothSkateAngle);


        _animator.SetBool(_ceilingHitID, onCeiling);
        _animator.SetBool(_floorGroundedID, onGround);

        // JumpParam maps smoothed vertical speed to 0..1, with 0.5 at rest. With a scale of 0.2,
        // rising at 2.5 gives 0 and falling at 2.5 gives 1.
        _smoothVelocityY = Mathf.Lerp(_smoothVelocityY, _playerRigidBody.velocity.y, Time.deltaTime * _velocitySmooth);
        _animator.SetFloat(_jumpParamID, Mathf.Clamp01(-_smoothVelocityY * _jumpParamScale + 0.5f));

        // With _normalXVelocity at 4, a speed of 2 gives 0.5 and a speed of 8 clamps to 1.5.
        // Standing still or moving left gives the floor of 0.1.
        _animator.SetFloat(_runningSpeedID, Mathf.Clamp(_playerRigidBody.velocity.x / _normalXVelocity, 0.1f, 1.5f));
    }

    private void LateUpdate()
    {
        // Clears the Jump flag set by HandlePlayerDidJumpEvent, so it stays true only until the
        // end of that frame.
        _animator.SetBool(_jumpID, false);
    }

    private void HandlePlayerDidJumpEvent(int numberOfJumpsSinceGround)
    {
        _animator.SetBool(_jumpID, true);
    }

    private void HandleSkatingDidFinishEvent()
    {
        CharacterAnimType = CharacterAnimTypeEnum.Running;
    }

    private void HandleSkatingDidStartEvent()
    {
        CharacterAnimType = CharacterAnimTypeEnum.Skating;
    }

}
