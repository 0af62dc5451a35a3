using UnityEngine;
using System;

public class RMSMove : MonoBehaviour
{
	public float _strengthBase = 1.0f;
	public float _offset;
	public float _min;
	public float _max = 1.0f;
	public float _randomStrength;

	Transform _transform;
	Vector3 _startPos;
	MusicObserver _musicObserver;
	float _strength;

	void Start( )
	{
		Check.Null( GetComponent<Renderer>( ) );

		_transform = transform;
		_startPos = _transform.localPosition;

		_musicObserver = Singleton<MusicObserver>.Instance;

		_strength = _strengthBase + UnityEngine.Random.Range (-_randomStrength * 0.5f, _randomStrength * 0.5f);

#if !UNITY_WEBGL
		if( GetComponent<MeshRenderer>( ) != null )
		{
			enabled = false;
		}
#endif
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
		Vector3 localPos = _startPos + new Vector3( 0,
		                                           Mathf.Clamp( ( _musicObserver.FilteredRMS + _offset ) * _strength, _min, _max ),
		                                           0 );

		_transform.localPosition = localPos;
	}
}
