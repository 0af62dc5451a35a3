/*
 * Plays a randomly picked clip on each PlaySound call and raises the pitch by _pitchChange for the
 * next call. The pitch resets to 1 when more than _maxContinuityInterval seconds pass between
 * calls. With the defaults, three calls 0.2 s apart play at pitch 1, 1.1 and 1.2, and a call 0.6 s
 * later starts again at 1.
 */
using UnityEngine;

public class PitchIncreasingSoundController : MonoBehaviour
{
	[SerializeField] private AudioSource _audioSource;
	[SerializeField] private AudioClip[] _audioClips;

	[SerializeField] private float _maxContinuityInterval = 0.5f; 
	[SerializeField] private float _pitchChange = 0.1f; 
	[SerializeField] private float _gain = 1f;

	private RandomObjectPicker<AudioClip> _audioClipPicker;

	private float _prevPlayTime;

	private float _pitch = 1f;

	public float Volume
	{
		get { return _audioSource.volume; }
		set { _audioSource.volume = value; }
	}

	private void Start()
	{
		Check.Null(_audioSource);

		_audioClipPicker = new RandomObjectPicker<AudioClip>(_audioClips, 0.05f);
	}

	public void PlaySound()
	{
		var time = Time.timeSinceLevelLoad;
		if (time - _prevPlayTime > _maxContinuityInterval)
		{
			_pitch = 1f;
		}

		_prevPlayTime = time;

		// The pitch is set on the whole source before the clip is added.
		_audioSource.pitch = _pitch;

		var audioClip = _audioClipPicker.PickRandomObject();

		if (audioClip != null)
			_audioSource.PlayOneShot(audioClip, _gain);

		_pitch += _pitchChange;
	}
}
