/*
 * Keeps a list of the crystals that register and counts how many have raised their pick-up event,
 * re-raising each pick-up as its own event. AllCrystalsPicked compares the two counts, so it is
 * true with no crystals registered (0 == 0). HideCrystals activates or deactivates every
 * registered crystal, and crystals that register while hidden are deactivated at once.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CrystalManager : Singleton<CrystalManager>
{
	public event Action CrystalWasPickedUpEvent;

	public int NumberOfCrystals
	{
		get
		{
			return (_crystals != null) ? _crystals.Count : 0;
		}
	}

	public int NumberOfPickedCrystals
	{
		get
		{
			return _numberOfPickedCrystals;
		}
	}

	public bool AllCrystalsPicked
	{
		get
		{
			return (NumberOfPickedCrystals == NumberOfCrystals);
		}
	}

	public bool HideCrystals
	{
		get
		{
			return _hideCrystals;
		}
		set
		{
			if (_hideCrystals == value)
				return;

			if (_crystals != null)
			{
				foreach (Crystal crystal in _crystals)
				{
					// A picked crystal destroys itself but stays counted in the list.
					if (crystal != null)
						crystal.gameObject.SetActive(!value);
				}
			}

			_hideCrystals = value;
		}
	}

	private List<Crystal> _crystals = new List<Crystal>();
	private int _numberOfPickedCrystals;
	private bool _hideCrystals;

	public void RegisterCrystal(Crystal crystal)
	{
		_crystals.Add(crystal);
		crystal.CrystalWasPickedUpEvent += HandleCrystalWasPickedUpEvent;

		if (_hideCrystals)
		{
			crystal.gameObject.SetActive(false);
		}
	}

	private void HandleCrystalWasPickedUpEvent()
	{
		_numberOfPickedCrystals++;

		if (CrystalWasPickedUpEvent != null)
		{
			CrystalWasPickedUpEvent();
		}
	}

	/// <summary>
	/// Makes the picked count equal the registered count so AllCrystalsPicked is true; any later
	/// pick-up still increments past it.
	/// </summary>
	public void MarkAllCrystalsPickedHack()
	{
		_numberOfPickedCrystals = _crystals.Count;
	}
}
