/*
 * Reacts to the pickups reported by SpeedUpPickupManager. A Bolt adds a one-off horizontal boost.
 * A Skate adds its own boost, turns on skate friction and raises SkatingDidStartEvent. After
 * _skatingDuration seconds a coroutine turns skate friction off and raises SkatingDidFinishEvent.
 */
using System;
using System.Collections;
using UnityEngine;
using ExtensionMethods;

public class SpeedUpPickupPlayerBoost : MonoBehaviour {

	[SerializeField] private PlayerMovement _playerMovement = null;

	/// <summary>
	/// Set by a Skate pickup and cleared by the delayed coroutine.
	/// </summary>
	private bool _skating = false;

	[SerializeField] private float _boost = 4f;
	[SerializeField] private float _skatePickupBoost = 3f;
	[SerializeField] private float _skatingDuration = 3f;

	//------------------------------------------------//

	public event Action SkatingDidStartEvent;
	public event Action SkatingDidFinishEvent;

	//------------------------------------------------//

	public float SkatingDuration {
		get { return _skatingDuration; }
	}

	public bool Skating {
		get { return _skating; }
	}

	//------------------------------------------------//

	private void Awake () {
		Check.Null (_playerMovement);
	}

	private void Start () {
		SpeedUpPickupManager.Instance.SpeedUpWasPickedUpEvent += HandleSpeedUpWasPickedUpEvent;
	}

	private void HandleSpeedUpWasPickedUpEvent (SpeedUpPickup.SpeedUpPickupTypeEnum speedUpPickupType) {
		if (speedUpPickupType == SpeedUpPickup.SpeedUpPickupTypeEnum.Bolt) {
			// Bolt touches no skating state, so it neither ends nor extends a skate window.
			_playerMovement.BoostVelocity(new Vector2(_boost, 0));
		} else if (speedUpPickupType == SpeedUpPickup.SpeedUpPickupTypeEnum.Skate) {
			_playerMovement.BoostVelocity(new Vector2(_skatePickupBoost, 0));
			_skating = true;
			_playerMovement.UseSkateFriction = true;
			// Raised on every Skate pickup, even while already skating.
			if (SkatingDidStartEvent != null)
				SkatingDidStartEvent ();
			// A second Skate pickup inside the window restarts the timer, as the indicator restarts.
			this.StartUniqueCoroutine(DisableSkateFrictionAfterDelay, _skatingDuration);
		}
	}

	private IEnumerator DisableSkateFrictionAfterDelay (float delay) {
		yield return new WaitForSeconds (delay);
		_playerMovement.UseSkateFriction = false;
		_skating = false;
		if (SkatingDidFinishEvent != null)
			SkatingDidFinishEvent ();
	}
}
