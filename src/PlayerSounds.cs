/*
 * Turns player and pickup events into GameSoundManager calls. Awake subscribes to jump, foot-step,
 * grounding, color, pickup, death and skating events. The handlers choose which sound to play and
 * keep the flying and skating loops matched to the player's state. _skating records an active
 * skate boost, so the skating loop plays only while grounded: it starts when the boost begins on
 * the ground or at the next ground contact, and it stops when grounding is lost.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour
{
	[SerializeField] private PlayerJump _playerJump;
	[SerializeField] private CharacterAnimEvents _characterAnimEvents;
	[SerializeField] private GroundedCheck _groundedCheck;
	[SerializeField] private PlayerColor _playerColor;
	[SerializeField] private PlayerController _playerController;
	[SerializeField] private SpeedUpPickupPlayerBoost _speedUpPickupPlayerBoost;

	private GameSoundManager _gameSoundManager;

	private bool _skating;

	private void Awake()
	{
		_gameSoundManager = Singleton<GameSoundManager>.Instance;

		Check.Null(_gameSoundManager);

		Check.Null(_playerJump);
		Check.Null(_characterAnimEvents);
		Check.Null(_groundedCheck);
		Check.Null(_playerColor);
		Check.Null(_speedUpPickupPlayerBoost);

		_playerJump.PlayerDidJumpEvent += HandlePlayerDidJumpEvent;
		_playerJump.PlayerDidFinishJumpEvent += HandlePlayerDidFinishJumpEvent;

		_characterAnimEvents.CharacterFootDidTouchGroundEvent += HandleCharacterFootDidTouchGroundEvent;

		_groundedCheck.GroundCollisionEnterEvent += HandleGroundCollisionEnterEvent;
		_groundedCheck.NotGroundedEvent += HandleNotGroundedEvent;

		_playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;

		// These manager singletons must already exist when Awake runs, because their events are
		// subscribed here.
		Singleton<CoinManager>.Instance.CoinWasPickedUpEvent += HandleCoinWasPickedUpEvent;
		Singleton<CrystalManager>.Instance.CrystalWasPickedUpEvent += HandleCrystalWasPickedUpEvent;
		_playerController.PlayerDidPerformLateColorSwitchBoostEvent += HandleLateColorSwitchBoostEvent;

		_playerController.PlayerDidHitDeadlyElementEvent += HandlePlayerDidHitDeadlyElementEvent;

		Singleton<SpeedUpPickupManager>.Instance.SpeedUpWasPickedUpEvent += HandleSpeedUpWasPickedUpEvent;

		_speedUpPickupPlayerBoost.SkatingDidStartEvent += HandleSkatingDidStartEvent;
		_speedUpPickupPlayerBoost.SkatingDidFinishEvent += HandleSkatingDidFinishEvent;
	}

	private void HandleSpeedUpWasPickedUpEvent(SpeedUpPickup.SpeedUpPickupTypeEnum speedUpPickupType)
	{
		switch (speedUpPickupType)
		{
			case SpeedUpPickup.SpeedUpPickupTypeEnum.Bolt:
				_gameSoundManager.PlayBoltPickupSound();
				break;
			case SpeedUpPickup.SpeedUpPickupTypeEnum.Skate:
				_gameSoundManager.PlaySkatePickupSound();
				break;
		}
	}

	private void HandleSkatingDidStartEvent()
	{
		_skating = true;

		if (_groundedCheck.IsGrounded)
			_gameSoundManager.StartSkatingSound();
	}

	private void HandleSkatingDidFinishEvent()
	{
		_skating = false;

		_gameSoundManager.StopSkatingSound();
	}

	private void HandlePlayerDidHitDeadlyElementEvent(PlayerController playerController)
	{
		_gameSoundManager.StopFlyingSound();
		_gameSoundManager.StopSkatingSound();

		_gameSoundManager.PlayDeathSound();
	}

	private void HandleLateColorSwitchBoostEvent()
	{
		_gameSoundManager.PlayLateColorSwitchSound();
	}

	private void HandleCrystalWasPickedUpEvent()
	{
		_gameSoundManager.PlayCrystalPickupSound();
	}

	private void HandlePlayerColorDidChangeEvent(ChameleonColor color, bool initialChange)
	{
		// A change flagged as initial makes no sound. Otherwise blue plays the first color clip
		// and every other color plays the second.
		if (initialChange)
			return;
		
		if (color == ChameleonColor.Blue)
			_gameSoundManager.PlayColorSwitchSound0();
		else
			_gameSoundManager.PlayColorSwitchSound1();
	}

	private void HandleCharacterFootDidTouchGroundEvent()
	{
		if (_groundedCheck.IsGrounded)
			_gameSoundManager.PlayStepSound();
	}

	private void HandlePlayerDidJumpEvent(int numberOfJumpsSinceGrounded)
	{
		// A count of 0 is the first jump: it plays the jump start when grounded, or the
		// jump-from-nowhere sound when airborne. Any later jump plays the double-jump sound. Every
		// jump starts the flying loop.
		if (numberOfJumpsSinceGrounded == 0)
		{
			if (_groundedCheck.IsGrounded)
				_gameSoundManager.PlayJumpStart();
			else
				_gameSoundManager.PlayJumpFromNowhere();
		}
		else
			_gameSoundManager.PlayeDoubleJump();

		_gameSoundManager.StartFlyingSound();
	}

	private void HandlePlayerDidFinishJumpEvent()
	{
		_gameSoundManager.StopFlyingSound();
	}

	private void HandleGroundCollisionEnterEvent(CastHitInfo2D coll, Vector2 velocity)
	{
		// Contacts whose normal is within 80 degrees of up count as landings; steeper surfaces
		// play a body hit instead.
		if (Vector3.Angle(_groundedCheck.GroundNormal, Vector3.up) < 80f)
		{
			// The speed along the normal must exceed 2 before a landing is heard. A speed of 3
			// gives 0.6, squared to 0.36; a speed of 4 or more clamps to 1.
			var gain = Mathf.Clamp01((Mathf.Abs(Vector3.Dot(_groundedCheck.GroundNormal, velocity)) - 2f) * 0.6f);

			if (gain > 0)
				_gameSoundManager.PlayLanding(gain * gain);
		}
		else
		{
			// Body hits have no threshold: a speed of 1 along the normal gives 0.6, squared to
			// 0.36, which PlayBodyHit halves to 0.18.
			var gain = Mathf.Clamp01(Mathf.Abs(Vector3.Dot(_groundedCheck.GroundNormal, velocity)) * 0.6f);
			_gameSoundManager.PlayBodyHit(gain * gain);
		}

        // Any ground contact ends the flying loop and, during a skate boost, starts the skating
        // loop.
        _gameSoundManager.StopFlyingSound();

		if (_skating)
			_gameSoundManager.StartSkatingSound();
	}

	private void HandleNotGroundedEvent()
	{
        _gameSoundManager.StopSkatingSound();
	}

	private void HandleCoinWasPickedUpEvent()
	{
		_gameSoundManager.PlayCoinPickupSound();
	}
}
