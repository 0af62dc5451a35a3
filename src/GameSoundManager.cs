/*
 * Plays gameplay sounds for the scene. It owns one AudioSource for one-shot clips and three
 * sub-controllers: the flying loop, the skating loop and the rising-pitch coin sound. Awake checks
 * every serialized reference, wraps four clip arrays in random pickers and applies the stored
 * sound volume, then follows later volume changes until destroyed. Each public Play method passes
 * a fixed or computed volume scale to PlayOneShot on top of the source volume, while pause and
 * resume act only on the shared source and the flying and skating controllers.
 */
using UnityEngine;

public class GameSoundManager : Singleton<GameSoundManager>
{
	[SerializeField] private AudioSource _audioSource;
	/// <summary>
	/// Although typed as a SkatingSoundController, this drives the flying loop that
	/// StartFlyingSound and StopFlyingSound control.
	/// </summary>
	[SerializeField] private SkatingSoundController _flyingSoundController;
	[SerializeField] private PitchIncreasingSoundController _coinSoundController;
	[SerializeField] private SkatingSoundController _skatingSoundController;

	// Player.
	[SerializeField] private AudioClip _jumpStartAudioClip;
	[SerializeField] private AudioClip _doubleJumpAudioClip;
	[SerializeField] private AudioClip _jumpFromNowhereAudioClip;

	[SerializeField] private AudioClip[] _stepAudioClips;
	[SerializeField] private AudioClip[] _landingAudioClips;
	// First is blue.
	[SerializeField] private AudioClip[] _colorSwitchAudioClips;
	[SerializeField] private AudioClip[] _crystalPickupAudioClips;
	[SerializeField] private AudioClip[] _lateColorSwitchAudioClips;
	[SerializeField] private AudioClip _deathAudioClip;

	[SerializeField] private AudioClip _finishAudioClip;

	// Powerups.
	[SerializeField] private AudioClip _skatePickupAudioClip;
	[SerializeField] private AudioClip _boltPickupAudioClip;

	// Environment.
	[SerializeField] private AudioClip _bodyHitAudioClip;

	private RandomObjectPicker<AudioClip> _stepAudioClipPicker;
	private RandomObjectPicker<AudioClip> _crystalAudioClipPicker;
	private RandomObjectPicker<AudioClip> _landingAudioClipPicker;
	private RandomObjectPicker<AudioClip> _lateColorSwitchAudioClipPicker;

	private void Awake()
	{
		Check.Null(_audioSource);
		Check.Null(_flyingSoundController);
		Check.Null(_coinSoundController);
		Check.Null(_skatingSoundController);

		Check.Null(_jumpStartAudioClip);
		Check.Null(_doubleJumpAudioClip);
		Check.Null(_jumpFromNowhereAudioClip);

		Check.Array(_stepAudioClips);
		Check.Array(_landingAudioClips);
		// PlayColorSwitchSound0 and PlayColorSwitchSound1 index elements 0 and 1 directly, so this
		// array needs at least two clips.
		Check.Array(_colorSwitchAudioClips, 2, false);
		Check.Array(_crystalPickupAudioClips);
		Check.Array(_lateColorSwitchAudioClips);
		Check.Null(_deathAudioClip);

		Check.Null(_finishAudioClip);

		Check.Null(_skatePickupAudioClip);
		Check.Null(_boltPickupAudioClip);

		Check.Null(_bodyHitAudioClip);

		// The pickers are built only here, so the Play methods that use them rely on Awake having
		// run.
		_stepAudioClipPicker = new RandomObjectPicker<AudioClip>(_stepAudioClips, 0.02f);
		_crystalAudioClipPicker = new RandomObjectPicker<AudioClip>(_crystalPickupAudioClips, 0.05f);
		_landingAudioClipPicker = new RandomObjectPicker<AudioClip>(_landingAudioClips, 0.05f);
		_lateColorSwitchAudioClipPicker = new RandomObjectPicker<AudioClip>(_lateColorSwitchAudioClips, 0.05f);

		// The one-time initial volume comes from LocalSettings, and the subscription below keeps
		// all four outputs in step with later changes.
		_audioSource.volume = LocalSettings.SoundVolume;
		_skatingSoundController.Volume = LocalSettings.SoundVolume;
		_flyingSoundController.Volume = LocalSettings.SoundVolume;
		_coinSoundController.Volume = LocalSettings.SoundVolume;

		LocalSettings.SoundVolumeHasChangedEvent += HandleSoundVolumeHasChangedEvent;
	}

	private void OnDestroy()
	{
		// Removing the handler stops the volume event from calling into a destroyed manager.
		LocalSettings.SoundVolumeHasChangedEvent -= HandleSoundVolumeHasChangedEvent;
	}

	private void HandleSoundVolumeHasChangedEvent(float volume)
	{
		_audioSource.volume = volume;
		_skatingSoundController.Volume = volume;
		_flyingSoundController.Volume = volume;
		_coinSoundController.Volume = volume;
	}

	/// <summary>
	/// A null pick plays nothing. The volume argument is the PlayOneShot scale, so the heard level
	/// is this value times the source volume.
	/// </summary>
	private void PlaySoundFromPicker(RandomObjectPicker<AudioClip> picker, float volume)
	{
		var audioClip = picker.PickRandomObject();

		if (audioClip != null)
			_audioSource.PlayOneShot(audioClip, volume);
	}

	public void PauseAllSounds()
	{
		_audioSource.Pause();
		_flyingSoundController.Pause();
		_skatingSoundController.Pause();
	}

	public void ResumeAllSounds()
	{
		_audioSource.Play();
		_flyingSoundController.Play();
		_skatingSoundController.Play();
	}

	// Player.

	public void PlayJumpStart()
	{
		_audioSource.PlayOneShot(_jumpStartAudioClip, 0.4f);
	}

	public void PlayeDoubleJump()
	{
		_audioSource.PlayOneShot(_doubleJumpAudioClip, 0.2f);
	}

	public void PlayJumpFromNowhere()
	{
		_audioSource.PlayOneShot(_jumpFromNowhereAudioClip, 0.4f);
	}

	public void PlayStepSound()
	{
		// Each step gets a fresh random scale between 0.1 and 0.3, so repeated steps vary in
		// loudness as well as in clip.
		PlaySoundFromPicker(_stepAudioClipPicker, Random.Range(0.1f, 0.3f));
	}

	public void PlayLanding(float gain)
	{
		// The caller's gain is scaled by 0.7; PlayerSounds passes a squared gain in 0..1, so a
		// full landing plays at 0.7.
		PlaySoundFromPicker(_landingAudioClipPicker, gain * 0.7f);
	}

	public void StartFlyingSound()
	{
		_flyingSoundController.StartSound();
	}

	public void StopFlyingSound()
	{
		_flyingSoundController.StopSound();
	}

	public void StartSkatingSound()
	{
		_skatingSoundController.StartSound();
	}

	public void StopSkatingSound()
	{
		_skatingSoundController.StopSound();
	}

	public void PlayColorSwitchSound0()
	{
		_audioSource.PlayOneShot(_colorSwitchAudioClips[0], 0.15f);
	}

	public void PlayColorSwitchSound1()
	{
		_audioSource.PlayOneShot(_colorSwitchAudioClips[1], 0.15f);
	}

	public void PlayCoinPickupSound()
	{
		_coinSoundController.PlaySound();
	}

	public void PlayCrystalPickupSound()
	{
		PlaySoundFromPicker(_crystalAudioClipPicker, 0.1f);
	}

	public void PlayLateColorSwitchSound()
	{
		PlaySoundFromPicker(_lateColorSwitchAudioClipPicker, 0.4f);
	}

	public void PlayDeathSound()
	{
		_audioSource.PlayOneShot(_deathAudioClip, 0.5f);
	}

	// Power-ups.

	public void PlaySkatePickupSound()
	{
		_audioSource.PlayOneShot(_skatePickupAudioClip, 0.8f);
	}

	public void PlayBoltPickupSound()
	{
		_audioSource.PlayOneShot(_boltPickupAudioClip, 0.8f);
	}

	public void PlayBodyHit(float gain)
	{
		// The halved gain is clamped to 0..1, so a gain of 1 plays at 0.5 and gains of 2 or more
		// all play at 1.
		_audioSource.PlayOneShot(_bodyHitAudioClip, Mathf.Clamp01(gain * 0.5f));
	}

	public void PlayFinishSound()
	{
		_audioSource.PlayOneShot(_finishAudioClip, 0.3f);
	}
}
