/*
 * Fades a skating loop in and out by easing a gain toward _maxGain or zero each frame; the gain is
 * then scaled by Volume.
 */
using UnityEngine;

public class SkatingSoundController : MonoBehaviour
{
	public float Volume { get; set; }

	[SerializeField]
	AudioSource _audioSource;
	bool _skating;
	float _gain;
	[SerializeField]
	float _maxGain = 0.8f;

	void Awake( )
	{
		Check.Null( _audioSource );
	}

	void Start( )
	{
		_audioSource.volume = 0;
	}

	void Update( )
	{
		if( !_skating )
		{
			// Unscaled time keeps the fade running while timeScale is 0. Once the gain drops below
			// 0.05, the source is stopped.
			_gain = Mathf.Lerp( _gain, 0, Time.unscaledDeltaTime * 12 );

			if( _gain < 0.05f && _audioSource.isPlaying )
			{
				_audioSource.Stop( );
			}
		}
		else
		{
			_gain = Mathf.Lerp( _gain, _maxGain, Time.unscaledDeltaTime * 12 );
		}

		_audioSource.volume = _gain * Volume;
	}

	public void Pause()
	{
		_audioSource.Pause( );
		enabled = false;
	}
	public void Play()
	{
		// Resumes playback only if skating was on when Pause was called.
		if( _skating )
		{
			_audioSource.Play( );
		}
		enabled = true;
	}

	public void StartSound()
	{
		_audioSource.Play( );
		_skating = true;
	}
	public void StopSound( )
	{
		_skating = false;
	}
}
