/*
 * Plays one clip on an assigned AudioSource. It fades in to the sound setting scaled by _volume,
 * and fades out before stopping.
 */
using System.Collections;
using UnityEngine;
using ExtensionMethods;

public class SingleLongSoundPlayer : MonoBehaviour
{
	[SerializeField]
	AudioClip _audioClip;
	[SerializeField]
	float _volume;
	[SerializeField]
	bool _autoStart;
	[SerializeField]
	bool _loop;

	[SerializeField]
	AudioSource _audioSource;

	void Awake( )
	{
		Check.Null( _audioSource );
		Check.Null( _audioClip );

		// Starting silent lets PlaySound fade up from zero.
		_audioSource.volume = 0;
		_audioSource.loop = _loop;
	}

	void Start( )
	{
		if( _autoStart )
		{
			PlaySound( );
		}
	}

	public void PlaySound( )
	{
		_audioSource.clip = _audioClip;
		_audioSource.Play( );
		this.StartUniqueCoroutine( FadeTo, LocalSettings.SoundVolume * _volume );
	}

	public void StopSound( )
	{
		this.StartUniqueCoroutine( FadeTo, 0f );
	}

	IEnumerator FadeTo( float destinationVolume )
	{
		while( Mathf.Abs( _audioSource.volume - destinationVolume ) > 0.01f )
		{
			// Each frame closes a fraction of the remaining gap. At 60 fps that fraction is 8 ×
			// 0.0167 ≈ 0.13, so a fade from 0 to 0.5 first steps to about 0.067; within 0.01 the
			// volume snaps to the target.
			_audioSource.volume = Mathf.Lerp( _audioSource.volume, destinationVolume, Time.deltaTime * 8 );
			yield return new WaitForEndOfFrame( );
		}

		_audioSource.volume = destinationVolume;

		// Only a fade to zero stops playback.
		if( destinationVolume == 0 )
		{
			_audioSource.Stop( );
		}
	}
}
