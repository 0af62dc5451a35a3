using System;
using UnityEngine;

/// <summary>
/// Collectible that raises its event once when something enters its trigger, then goes away.
/// </summary>
public class Coin : MonoBehaviour
{
	private bool _pickedUp;

	public event Action CoinWasPickedUpEvent;

	private void Awake()
	{
		Check.Null(GetComponent<Collider2D>());
	}

	private void Start()
	{
		Singleton<CoinManager>.Instance.RegisterCoin(this);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// The object is destroyed only at the end of the frame, so the flag keeps later triggers
		// in the same frame from counting the coin again.
		if (!_pickedUp)
		{
			_pickedUp = true;

			if (CoinWasPickedUpEvent != null)
			{
				CoinWasPickedUpEvent();
			}

			Destroy(gameObject);
		}
	}
}
