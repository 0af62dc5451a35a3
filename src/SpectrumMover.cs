using UnityEngine;
using System;

public class SpectrumMover : MonoBehaviour
{
	public int _sampleNumber = 32;
	public float _strength = 1.0f;
	public bool _randomSampleNumber;

	Transform _transform;
	Vector3 _startPos;
	MusicObserver _musicObserver;

	void Start( )
	{
		_transform = transform;
		_startPos = _transform.localPosition;

		_musicObserver = Singleton<MusicObserver>.Instance;
		
#if !UNITY_WEBGL
		if( GetComponent<MeshRenderer>( ) != null )
		{
			enabled = false;
		}
#endif

		if( _randomSampleNumber )
		{
			_sampleNumber = UnityEngine.Random.Range( 0, MusicObserver.kNumberOfSamples );
		}
	}

	void OnBecameVisible( )
	{
		enabled = true;
	}

	void OnBecameInvisible( )
	{
		enabled = false;
	}

	void Update( )
	{
		float offsetY = _musicObserver.Samples[ _sampleNumber ];

		Vector3 localPos = _startPos + new Vector3( 0, offsetY * _strength, 0 );

		_transform.localPosition = localPos;
	}
}
