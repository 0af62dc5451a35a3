/*
 * A one-time collectible that registers with the crystal manager in Start. On its first trigger
 * contact it sets the animator's pick-up trigger, emits one particle from the shared circle effect
 * and raises its picked-up event; later contacts do nothing. It is destroyed only when
 * PickUpAnimationDidFinish is called.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Crystal : MonoBehaviour
{
	private Animator _animator;
	private ParticleSystem _pickedUpPS;
	private bool _pickedUp;
	private ParticleSystem.EmitParams _emitParams;

	public event Action CrystalWasPickedUpEvent;

	private void Awake()
	{
		_animator = GetComponent<Animator>();

		Check.Null(_animator);
		Check.Null(GetComponent<Collider2D>());

		_emitParams = new ParticleSystem.EmitParams();
		_emitParams.startSize = 8;
		_emitParams.startLifetime = 1;
		_emitParams.startColor = new Color32(255, 255, 255, 150);
	}

	private void Start()
	{
		_pickedUpPS = Singleton<GlobalEffects>.Instance._circlePS;
		Singleton<CrystalManager>.Instance.RegisterCrystal(this);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!_pickedUp)
		{
			_animator.SetTrigger("PickedUp");
			// The same emit settings are reused, so the position must be set on each pick-up.
			_emitParams.position = transform.position;
			_pickedUpPS.Emit(_emitParams, 1);
			_pickedUp = true;

			if (CrystalWasPickedUpEvent != null)
			{
				CrystalWasPickedUpEvent();
			}
		}
	}

	public void PickUpAnimationDidFinish()
	{
		Destroy(gameObject);
	}
}
