/*
 * Holds one player's save state: a level record array per world, the last played world and level,
 * and one-time hint flags. The counter properties sum over whichever worlds exist and skip null
 * slots. WorldData creates worlds on demand, so the counts cover only worlds that have been
 * touched.
 */
using System;

[Serializable]
public class PlayerDynamicData
{
	public PlayerDynamicData( )
	{
	}

	#region Fields
	[UnityEngine.SerializeField]
	WorldDynamicData[] _worlds;

	[UnityEngine.SerializeField]
	int _lastPlayedLevelNum;
	[UnityEngine.SerializeField]
	int _lastPlayedWorldNum;

	[UnityEngine.SerializeField]
	bool _speedUpPickupsHintWasShown;
	[UnityEngine.SerializeField]
	bool _lateColorSwitchHintWasShown;
	[UnityEngine.SerializeField]
	bool _firstGameStart;
	#endregion

	#region Properties
	public int LastPlayedLevelNum { get { return _lastPlayedLevelNum; } }
	public int LastPlayedWorldNum { get { return _lastPlayedWorldNum; } }
	public bool SpeedUpPickupsHintWasShown { get { return _speedUpPickupsHintWasShown; } }
	public bool LateColorSwitchHintWasShown { get { return _lateColorSwitchHintWasShown; } }
	public bool FirstGameStart
	{
		get { return _firstGameStart; }
	}
	/// <summary>
	/// Each counter returns 0 before any world exists and otherwise adds each world's own total,
	/// tutorial levels included.
	/// </summary>
	public int NumberOfFinishedLevels
	{
		get
		{
			if( _worlds == null )
			{
				return 0;
			}

			int numberOfFinishedLevels = 0;
			for( int i_w = 0; i_w < _worlds.Length; i_w++ )
			{
				WorldDynamicData world = _worlds[ i_w ];
				if( world != null )
				{
					numberOfFinishedLevels += world.NumberOfFinishedLevels;
				}
			}
			return numberOfFinishedLevels;
		}
	}
	public int NumberOfCompletedObjectives
	{
		get
		{
			if( _worlds == null )
			{
				return 0;
			}

			int numberOfCompletedObjectives = 0;
			for( int i_w = 0; i_w < _worlds.Length; i_w++ )
			{
				WorldDynamicData world = _worlds[ i_w ];
				if( world != null )
				{
					numberOfCompletedObjectives += world.NumberOfCompletedObjectives;
				}
			}
			return numberOfCompletedObjectives;
		}
	}
	/// <summary>
	/// Sums the presented level copies, which WorldDynamicData keeps apart from the actual results.
	/// </summary>
	public int NumberOfPresentedCompletedObjectives
	{
		get
		{
			if( _worlds == null )
			{
				return 0;
			}

			int numberOfPresentedCompletedObjectives = 0;
			for( int i_w = 0; i_w < _worlds.Length; i_w++ )
			{
				WorldDynamicData world = _worlds[ i_w ];
				if( world != null )
				{
					numberOfPresentedCompletedObjectives += world.NumberOfPresentedCompletedObjectives;
				}
			}
			return numberOfPresentedCompletedObjectives;
		}
	}
	#endregion

	#region Methods

	// Data
	public WorldDynamicData WorldData( int worldNum )
	{
		// Grows the array to at least worldNum + 1 entries and creates the world if its slot is
		// empty, so the result is never null.
		_worlds = ArrayHelpers.CreateOrEnlargeArray( _worlds, worldNum + 1 );

		if( _worlds[ worldNum ] == null )
		{
			_worlds[ worldNum ] = new WorldDynamicData( );
		}

		return _worlds[ worldNum ];
	}

	// Setters
	public void SetLastPlayedLevel( int worldNum, int levelNum )
	{
		// The arguments come world first and level second, while the fields are set in the
		// opposite order.
		_lastPlayedLevelNum = levelNum;
		_lastPlayedWorldNum = worldNum;
	}

	public void SetSpeedUpPickupsHintWasShown( )
	{
		// In this class each hint flag only ever moves from false to true.
		_speedUpPickupsHintWasShown = true;
	}

	public void SetLateColorSwitchHintWasShown( )
	{
		_lateColorSwitchHintWasShown = true;
	}
	#endregion
}
