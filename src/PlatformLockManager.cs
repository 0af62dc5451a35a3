/*
 * Collects platform locks and unlocks them all at most once. A lock registering after
 * UnlockAllPlatforms has run is unlocked immediately, so the order of registering and unlocking
 * does not matter.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformLockManager : Singleton<PlatformLockManager>
{
	private bool _unlocked;

	private List<PlatformLock> _platformLocks = new List<PlatformLock>();

	public void RegisterUnlockablePlatform(PlatformLock platformLock)
	{
		_platformLocks.Add(platformLock);

		if (_unlocked)
		{
			platformLock.Unlock();
		}
	}

	public void UnlockAllPlatforms()
	{
		if (_unlocked)
			return;

		_unlocked = true;

		if (_platformLocks != null)
		{
			foreach (PlatformLock platformLock in _platformLocks)
			{
				platformLock.Unlock();
			}
		}
	}
}
