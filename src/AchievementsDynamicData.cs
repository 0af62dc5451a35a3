/*
 * Holds cached achievement progress percentages keyed by achievement ID. AchievementsManager
 * writes this object to disk and reads it back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class AchievementsDynamicData
{
	[SerializeField]
	Dictionary<string, float> _reportedAchievements = new Dictionary<string, float>( );

	public float this[string achievementID]
	{
		get
		{
			// An unknown ID reads as 0, so an achievement that was never reported looks unearned.
			if( _reportedAchievements.ContainsKey( achievementID ) )
			{
				return _reportedAchievements[ achievementID ];
			}
			else
			{
				return 0;
			}
		}
	}

	public void SetAchievementProgress( string achievementID, float percent )
	{
		_reportedAchievements[ achievementID ] = percent;
	}

	public void Clear( )
	{
		_reportedAchievements.Clear( );
	}
}
