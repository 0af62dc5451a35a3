/*
 * Shows only the pickups whose required objective count is at most the finished count. It applies
 * this when a pickup registers and again whenever the count is set, and it re-raises every
 * registered pickup's event as its own.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class SpeedUpPickupManager : Singleton<SpeedUpPickupManager>
{
	/// <summary>
	/// Write-only. For example, setting 2 activates pickups needing 0, 1 or 2 objectives and
	/// deactivates those needing 3 or more.
	/// </summary>
	public int NumberOfFinishedObjectives
	{
		set
		{
			_numberOfFinishedObjectives = value;
			if (_speedUpPickups != null)
			{
				foreach (SpeedUpPickup speedUpPickup in _speedUpPickups)
				{
					// A picked pickup is destroyed 1.5 s later but stays in the list.
					if (speedUpPickup != null)
						speedUpPickup.gameObject.SetActive(speedUpPickup.NumberOfObjectivesToUnlockThis <= _numberOfFinishedObjectives);
				}
			}
		}
	}

	public event Action<SpeedUpPickup.SpeedUpPickupTypeEnum> SpeedUpWasPickedUpEvent;

	private int _numberOfFinishedObjectives;
	private List<SpeedUpPickup> _speedUpPickups = new List<SpeedUpPickup>();

	public void Register(SpeedUpPickup speedUpPickup)
	{
		speedUpPickup.SpeedUpWasPickedUpEvent += HandleSpeedUpWasPickedUpEvent;
		_speedUpPickups.Add(speedUpPickup);
		// A pickup registers from its own Start, so a locked pickup is deactivated right after it
		// starts.
		speedUpPickup.gameObject.SetActive(speedUpPickup.NumberOfObjectivesToUnlockThis <= _numberOfFinishedObjectives);
	}

	private void HandleSpeedUpWasPickedUpEvent(SpeedUpPickup.SpeedUpPickupTypeEnum speedUpPickupType)
	{
		if (SpeedUpWasPickedUpEvent != null)
		{
			SpeedUpWasPickedUpEvent(speedUpPickupType);
		}
	}
}
