/*
 * A one-time speed-up pickup that registers with the pickup manager in Start. On its first trigger
 * contact it plays its death animation, emits one particle from the shared circle effect, raises
 * its event with its type, and destroys itself 1.5 seconds later. The manager reads the required
 * objective count to decide whether the pickup is shown.
 */
using UnityEngine;
using System;

public class SpeedUpPickup : MonoBehaviour
{
	public enum SpeedUpPickupTypeEnum
	{
		Undefined,
		Bolt,
		Skate
	}

	[SerializeField]
	private SpeedUpPickupTypeEnum _speedUpPickupType = SpeedUpPickupTypeEnum.Bolt;

	[SerializeField]
	private Animation _deathAnimation;

	[SerializeField]
	private int _numberOfObjectivesToUnlockThis;
	public int NumberOfObjectivesToUnlockThis
	{
		get
		{
			return _numberOfObjectivesToUnlockThis;
		}
	}

	public event Action<SpeedUpPickupTypeEnum> SpeedUpWasPickedUpEvent;

	private ParticleSystem _pickedUpPS;
	private bool _pickedUp;
	private ParticleSystem.EmitParams _emitParams;

	private void Awake()
	{
		Check.Null(_deathAnimation);
		Check.Null(GetComponent<Collider2D>());

		_emitParams = new ParticleSystem.EmitParams();
		_emitParams.startSize = 15;
		_emitParams.startLifetime = 0.6f;
		_emitParams.startColor = new Color32(255, 255, 255, 150);
	}

	private void Start()
	{
		_pickedUpPS = Singleton<GlobalEffects>.Instance._circlePS;
		Singleton<SpeedUpPickupManager>.Instance.Register(this);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!_pickedUp)
		{
			// The Animation component is enabled before Play so it runs even if it starts out
			// disabled.
			_deathAnimation.enabled = true;
			_deathAnimation.Play();
			_emitParams.position = transform.position;
			_pickedUpPS.Emit(_emitParams, 1);
			// The flag stops further triggers during the 1.5 seconds before destruction from
			// raising the event again.
			_pickedUp = true;

			if (SpeedUpWasPickedUpEvent != null)
			{
				SpeedUpWasPickedUpEvent(_speedUpPickupType);
			}

			Destroy(gameObject, 1.5f);
		}
	}
}
