/*
 * Crossfades background music on one looping AudioSource that it creates in Awake. FadeToMusic
 * only records the requested clip, target volume and options. Update then fades the track volume
 * out at 8 per second, swaps the clip once the volume falls below 0.01, and fades back in at 2 per
 * second up to the target. The source volume is the track volume times the music volume setting.
 */
using UnityEngine;

public class MusicManager : PersistentSingleton<MusicManager>
{
	private AudioClip _nextMusicAudioClip;
	
	private AudioSource _audioSource;

	private float _maxMusicTrackVolume;
	private float _musicTrackVolume;
	private float _globalMusicVolume;

	private bool _loopNextTrack;
	private bool _randomStartPosition;

	private const float _fadeOutSpeed = 8f;
	private const float _fadeInSpeed = 2f;

	public AudioClip CurrentMusicAudioClip
	{
		get { return _audioSource.clip; }
	}

	public AudioClip NextMusicAudioClip
	{
		get { return _nextMusicAudioClip; }
	}

	private void Awake()
	{
		_loopNextTrack = true;
		_randomStartPosition = true;

		_audioSource = gameObject.AddComponent<AudioSource>();
		_audioSource.bypassEffects = true;
		_audioSource.bypassListenerEffects = true;
		_audioSource.bypassReverbZones = true;
		_audioSource.loop = true;
		_audioSource.volume = 0f;

		_globalMusicVolume = LocalSettings.MusicVolume;

		LocalSettings.MusicVolumeHasChangedEvent += HandleMusicVolumeHasChangedEvent;
	}

	public override void OnDestroy()
	{
		LocalSettings.MusicVolumeHasChangedEvent -= HandleMusicVolumeHasChangedEvent;
		base.OnDestroy();
	}

	private void Update()
	{
		if (_nextMusicAudioClip != null)
		{
			// At 60 fps each frame removes about 0.133, so a track at volume 1 reaches 0 in 8
			// frames; fading back in adds about 0.033 per frame, so reaching 1 takes 30 frames.
			_musicTrackVolume = Mathf.Clamp01(_musicTrackVolume - Time.deltaTime * _fadeOutSpeed);

			if (_musicTrackVolume < 0.01f)
			{
				_audioSource.clip = _nextMusicAudioClip;
				// A random start falls somewhere in the first half of the clip.
				_audioSource.time = _randomStartPosition ? Random.Range(0, _audioSource.clip.length * 0.5f) : 0;

				_audioSource.loop = _loopNextTrack;

				// With the music setting near zero, the new clip is loaded but not started;
				// HandleMusicVolumeHasChangedEvent plays it once the setting rises.
				if (_globalMusicVolume > 0.01f)
				{
					_audioSource.Play();
				}

				_nextMusicAudioClip = null;
			}
		}
		else if (_audioSource.clip != null && _musicTrackVolume < _maxMusicTrackVolume)
			_musicTrackVolume = Mathf.Clamp(_musicTrackVolume + Time.deltaTime * _fadeInSpeed, 0, _maxMusicTrackVolume);
		else
		{
			_musicTrackVolume = _maxMusicTrackVolume;
		}

		_audioSource.volume = _musicTrackVolume * _globalMusicVolume;
	}

	private void HandleMusicVolumeHasChangedEvent(float volume)
	{
		if (volume < 0.01f)
			_audioSource.Stop();
		else if (_audioSource.clip != null && !_audioSource.isPlaying)
			_audioSource.Play();

		_globalMusicVolume = volume;
	}

	public void FadeToMusic(AudioClip musicAudioClip, float volume, bool loop, bool randomStartPosition)
	{
		// Clearing the source clip drops the current track at once. The compare below then sees
		// null equal to null, and Update's last branch sets the track volume to the new maximum of
		// 0.
		if (musicAudioClip == null)
		{
			_audioSource.clip = null;
			_nextMusicAudioClip = null;
		}

		// Requesting the clip that is already playing updates only the target volume and loop
		// flag, without restarting it or changing the start option.
		if (_audioSource.clip != musicAudioClip)
		{
			_nextMusicAudioClip = musicAudioClip;
			_randomStartPosition = randomStartPosition;
		}

		_maxMusicTrackVolume = volume;
		_loopNextTrack = loop;
	}

	public void FadeToNothing()
	{
		FadeToMusic(null, 0f, false, false);
	}
}
