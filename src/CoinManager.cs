/*
 * Counts the coins that register from Start, keeps a running count of pickups and re-raises each
 * pickup as its own event.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Counts registered coins and picked ones.
/// </summary>
public class CoinManager : Singleton<CoinManager>
{
	public event Action CoinWasPickedUpEvent;

	public int NumberOfCoins
	{
		get
		{
			return _coins.Count;
		}
	}

	public int NumberOfPickedCoins
	{
		get
		{
			return _numberOfPickedCoins;
		}
	}

	public bool AllCoinsPicked
	{
		get
		{
			// With no coins registered, this is true, because 0 equals 0.
			return (NumberOfPickedCoins == NumberOfCoins);
		}
	}

	private List<Coin> _coins = new List<Coin>();
	private int _numberOfPickedCoins;

	public void RegisterCoin(Coin coin)
	{
		_coins.Add(coin);
		coin.CoinWasPickedUpEvent += HandleCoinWasPickedUpEvent;
	}

	private void HandleCoinWasPickedUpEvent()
	{
		_numberOfPickedCoins++;

		if (CoinWasPickedUpEvent != null)
		{
			CoinWasPickedUpEvent();
		}
	}
}
