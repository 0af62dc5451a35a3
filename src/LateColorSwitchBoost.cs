using System;
using UnityEngine;

/// <summary>
/// After player color switch, when the player is in air, bonus points are given if the player touch appropriate ground
/// before maxTimeBeforeTouch is consumed.
/// 
/// Example: Player touch a "red" ground, on which he is, when the momentum on his way up. He press switch button in the 
/// highest point and after just 0.1 second he will touch a "blue" ground. If maxTimeBeforeTouch is more than 0.1,
/// he will get bonus points.
/// </summary>
public class LateColorSwitchBoost : MonoBehaviour 
{
    public event Action LateColorSwitchBoostEvent;

    public GroundedCheck _groundedCheck;
    public PlayerMovement _playerMovement;
    public PlayerColor _playerColor;

    public float _boost = 1.7f;
    public float _maxTimeBeforeTouch = 0.15f;

    private bool _needColorSwitchForNextBoost;

    void Awake()
    {
        Check.Null(_groundedCheck);
        Check.Null(_playerMovement);

        _groundedCheck.GroundCollisionEnterEvent += HandleGroundCollisionEnterEvent;
        _playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;
    }

    private void HandleGroundCollisionEnterEvent(CastHitInfo2D castHitInfo, Vector2 prevRigidbody2DVelocity)
    {
        float timeSinceLastColorSwitch = _playerColor.TimeSinceLastColorSwitch;

        GameObject go = castHitInfo.gameObject;

        // A boost needs a switch within the window before landing, a floor-facing normal, and
        // ground matching the new color; TimeSinceLastColorSwitch of -1 means no manual switch and
        // fails the check.
        if (!_needColorSwitchForNextBoost && timeSinceLastColorSwitch >= 0f && timeSinceLastColorSwitch <= _maxTimeBeforeTouch && 
            Vector2.Angle(_groundedCheck.GroundNormal, Physics2D.gravity) > 90 &&
            _playerColor.DoesTagMatchesPlayerColor(go.tag))
        {
            float progress = timeSinceLastColorSwitch / _maxTimeBeforeTouch;
            // Boost falls off quadratically, e.g. at 0.075 of 0.15 s, progress 0.5 gives 1.7 * (1
            // - 0.25) = 1.275.
            _playerMovement.BoostVelocity(new Vector2(Mathf.Lerp(_boost, 0f, progress * progress), 0));

            // Blocks a second boost until the next color switch.
            _needColorSwitchForNextBoost = true;
            if (LateColorSwitchBoostEvent != null)
            {
                LateColorSwitchBoostEvent();
            }
        }
    }

    private void HandlePlayerColorDidChangeEvent(ChameleonColor chameleonColor, bool initialChange)
    {
        _needColorSwitchForNextBoost = false;

        // Switching while already standing on matching floor gives the full boost right away.
        if (_groundedCheck.IsGrounded && _playerColor.DoesTagMatchesPlayerColor(_groundedCheck.GroundTag) &&
            Vector2.Angle(_groundedCheck.GroundNormal, Physics2D.gravity) > 90)
        {
            _playerMovement.BoostVelocity(new Vector2(_boost, 0));

            _needColorSwitchForNextBoost = true;
            if (LateColorSwitchBoostEvent != null)
            {
                LateColorSwitchBoostEvent();
            }
        }
    }
}
