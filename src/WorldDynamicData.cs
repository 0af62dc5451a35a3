/*
 * Holds one world's level records in two parallel arrays, the actual results and a presented copy,
 * counted separately. Accessors create records on demand and setters replace them; both grow the
 * arrays to at least 20 entries. Counters skip null slots and return 0 while an array is missing.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class WorldDynamicData
{
	public WorldDynamicData( )
	{
	}

	#region Fields
	/// <summary>
	/// Minimum length whenever either array grows, so the first access to level 0 allocates 20
	/// slots.
	/// </summary>
	const int kDefaultNumberOfLevels = 20;
	[SerializeField]
	LevelDynamicData[] _levelsData;
	[SerializeField]
	LevelDynamicData[] _presentedLevelsData;
	#endregion

	#region Properties
	public int NumberOfCompletedObjectives
	{
		get
		{
			if( _levelsData == null )
			{
				return 0;
			}

			int numberOfCompletedObjectives = 0;
			for( int i_l = 0; i_l < _levelsData.Length; i_l++ )
			{
				LevelDynamicData level = _levelsData[ i_l ];
				if( level != null )
				{
					numberOfCompletedObjectives += level.NumberOfCompletedObjectives;
				}
			}
			return numberOfCompletedObjectives;
		}
	}
	/// <summary>
	/// Counts only the presented array, independent of the actual results.
	/// </summary>
	public int NumberOfPresentedCompletedObjectives
	{
		get
		{
			if( _presentedLevelsData == null )
			{
				return 0;
			}

			int numberOfPresentedCompletedObjectives = 0;
			for( int i_l = 0; i_l < _presentedLevelsData.Length; i_l++ )
			{
				LevelDynamicData level = _presentedLevelsData[ i_l ];
				if( level != null )
				{
					numberOfPresentedCompletedObjectives += level.NumberOfCompletedObjectives;
				}
			}
			return numberOfPresentedCompletedObjectives;
		}
	}
	public int NumberOfPresentedFinishedLevels
	{
		get
		{
			if( _presentedLevelsData == null )
			{
				return 0;
			}

			int numberOfPresentedFinishedLevels = 0;
			for( int i_l = 0; i_l < _presentedLevelsData.Length; i_l++ )
			{
				LevelDynamicData level = _presentedLevelsData[ i_l ];
				if( level != null && level.IsFinished )
				{
					numberOfPresentedFinishedLevels += 1;
				}
			}
			return numberOfPresentedFinishedLevels;
		}
	}
	public int NumberOfFinishedLevels
	{
		get
		{
			if( _levelsData == null )
			{
				return 0;
			}

			int numberOfFinishedLevels = 0;
			for( int i_l = 0; i_l < _levelsData.Length; i_l++ )
			{
				LevelDynamicData level = _levelsData[ i_l ];
				if( level != null && level.IsFinished )
				{
					numberOfFinishedLevels += 1;
				}
			}
			return numberOfFinishedLevels;
		}
	}
	#endregion

	#region Methods

	// Data
	public LevelDynamicData LevelData( int levelNumn )
	{
		// Example: levelNumn 3 grows the array to at least 20 entries and levelNumn 25 to at least
		// 26. An empty slot is filled with a fresh unfinished record, so reading also creates
		// data.
		_levelsData = ArrayHelpers.CreateOrEnlargeArray( _levelsData, Math.Max( levelNumn + 1, kDefaultNumberOfLevels ) );

		if( _levelsData[ levelNumn ] == null )
		{
			_levelsData[ levelNumn ] = new LevelDynamicData( );
		}

		return _levelsData[ levelNumn ];
	}
	/// <summary>
	/// Same sizing and creation as LevelData, applied to the presented array.
	/// </summary>
	public LevelDynamicData PresentedLevelData( int levelNum )
	{
		_presentedLevelsData = ArrayHelpers.CreateOrEnlargeArray( _presentedLevelsData, Math.Max( levelNum + 1, kDefaultNumberOfLevels ) );

		if( _presentedLevelsData[ levelNum ] == null )
		{
			_presentedLevelsData[ levelNum ] = new LevelDynamicData( );
		}

		return _presentedLevelsData[ levelNum ];
	}

	// Setters
	public void SetLevelData( int levelNum, LevelDynamicData data )
	{
		// Overwrites the slot with the given record. A null clears it, and the counters then skip
		// that slot.
		_levelsData = ArrayHelpers.CreateOrEnlargeArray( _levelsData, Math.Max( levelNum + 1, kDefaultNumberOfLevels ) );
		_levelsData[ levelNum ] = data;
	}
	/// <summary>
	/// Updating the actual results leaves the presented copy as it was, so the two are set
	/// separately.
	/// </summary>
	public void SetPresentedLevelData( int levelNum, LevelDynamicData data )
	{
		_presentedLevelsData = ArrayHelpers.CreateOrEnlargeArray( _presentedLevelsData, Math.Max( levelNum + 1, kDefaultNumberOfLevels ) );
		_presentedLevelsData[ levelNum ] = data;
	}
	#endregion
}
