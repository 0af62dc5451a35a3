/*
 * Stores one level's result: finished flag, progress, completion time and three objective flags.
 * No member changes an instance after construction, so each static creator copies a record with
 * one value replaced and callers store the copy. Equality and hash codes compare finished levels
 * by time and objectives, and unfinished ones by progress only.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelDynamicData
{
	#region Fields
	/// <summary>
	/// Enum order fixes the array slot: Coins 0, Crystals 1, NoColorSwitch 2. A new value needs
	/// kNumberOfObjectives raised and the constructor extended.
	/// </summary>
	public enum ObjectiveEnum { Coins, Crystals, NoColorSwitch }
	public const int kNumberOfObjectives = 3;
	[SerializeField]
	bool[] _objectives;
	[SerializeField]
	float _progress;
	[SerializeField]
	float _time;
	[SerializeField]
	bool _finished;
	#endregion

	#region Init
	public LevelDynamicData( ) : this( false, 0, false, false, false, 0 ) /*no time and progress to unlock bronze*/ { }
	public LevelDynamicData( bool finished, float progress, bool coins, bool crystals, bool noColorSwitch, float time )
	{
		_finished = finished;
		_progress = progress;

		// The constructor sizes the array to kNumberOfObjectives, and Objective and GetHashCode
		// index into it directly.
		_objectives = new bool[ kNumberOfObjectives ];

		_objectives[ 0 ] = coins;
		_objectives[ 1 ] = crystals;
		_objectives[ 2 ] = noColorSwitch;

		_time = time;
	}
	#endregion

	#region Properties
	public bool IsFinished { get { return _finished; } }
	public float Progress { get { return _progress; } }
	public float Time { get { return _time; } }

	public int NumberOfCompletedObjectives
	{
		get
		{
			int numberOfCompletedObjectives = 0;
			// Example: coins and crystals done but no-colour-switch missed gives 2.
			for( int i = 0; i < kNumberOfObjectives; i++ )
			{
				if( _objectives[ i ] )
				{
					numberOfCompletedObjectives += 1;
				}
			}
			return numberOfCompletedObjectives;
		}
	}
	public bool AllObjectivesCompleted { get { return ( NumberOfCompletedObjectives == _objectives.Length ); } }
	/// <summary>
	/// The no-colour-switch objective is offered only once both other objectives and the level
	/// finish are recorded.
	/// </summary>
	public bool CanCompleteNoColorSwitchObjective { get { return ( Objective( ObjectiveEnum.Coins ) && Objective( ObjectiveEnum.Crystals ) && IsFinished ); } }

	#endregion

	#region Methods

	// Creators

	public static LevelDynamicData LevelDynamicDataWithFinished( LevelDynamicData levelDynamicData, bool finished )
	{
		// Each creator passes the remaining fields through unchanged and leaves the source record
		// as it was.
		return new LevelDynamicData( finished,
			                         levelDynamicData.Progress,
			                         levelDynamicData.Objective( ObjectiveEnum.Coins ),
			                         levelDynamicData.Objective( ObjectiveEnum.Crystals ),
			                         levelDynamicData.Objective( ObjectiveEnum.NoColorSwitch ),
			                         levelDynamicData.Time );
	}
	public static LevelDynamicData LevelDynamicDataWithProgressAndFinished( LevelDynamicData levelDynamicData, float progress, bool finished )
	{
		return new LevelDynamicData( finished,
			                         progress,
			                         levelDynamicData.Objective( ObjectiveEnum.Coins ),
			                         levelDynamicData.Objective( ObjectiveEnum.Crystals ),
			                         levelDynamicData.Objective( ObjectiveEnum.NoColorSwitch ),
			                         levelDynamicData.Time );
	}
	public static LevelDynamicData LevelDynamicDataWithCoinsObjective( LevelDynamicData levelDynamicData, bool coins )
	{
		return new LevelDynamicData( levelDynamicData.IsFinished,
			                         levelDynamicData.Progress,
			                         coins,
			                         levelDynamicData.Objective( ObjectiveEnum.Crystals ),
			                         levelDynamicData.Objective( ObjectiveEnum.NoColorSwitch ),
			                         levelDynamicData.Time );
	}
	public static LevelDynamicData LevelDynamicDataWithCrystalsObjective( LevelDynamicData levelDynamicData, bool crystals )
	{
		return new LevelDynamicData( levelDynamicData.IsFinished,
									levelDynamicData.Progress,
									levelDynamicData.Objective( ObjectiveEnum.Coins ),
									crystals,
									levelDynamicData.Objective( ObjectiveEnum.NoColorSwitch ),
									levelDynamicData.Time );
	}
	public static LevelDynamicData LevelDynamicDataWithNoColorSwitchObjective( LevelDynamicData levelDynamicData, bool noColorSwitch )
	{
		return new LevelDynamicData( levelDynamicData.IsFinished,
									levelDynamicData.Progress,
									levelDynamicData.Objective( ObjectiveEnum.Coins ),
									levelDynamicData.Objective( ObjectiveEnum.Crystals ),
									noColorSwitch,
									levelDynamicData.Time );
	}

	public bool Objective( ObjectiveEnum objective )
	{
		// The enum value is cast to its array slot; a value outside 0 to 2 throws
		// IndexOutOfRangeException.
		return _objectives[ (int)objective ];
	}
	#endregion

	#region Equals, GetHashCode

	/// <summary>
	/// Overload for this type. When both records are finished, progress is ignored; when both are
	/// unfinished, time and objectives are ignored. A finished record never equals an unfinished
	/// one.
	/// </summary>
	public bool Equals( LevelDynamicData p )
	{
		if( p == null )
		{
			return false;
		}
		if( p.IsFinished && IsFinished )
		{
			return ( _time == p.Time ) &&
			( Objective( ObjectiveEnum.Coins )          == p.Objective( ObjectiveEnum.Coins ) ) &&
			( Objective( ObjectiveEnum.Crystals )       == p.Objective( ObjectiveEnum.Crystals ) ) &&
			( Objective( ObjectiveEnum.NoColorSwitch ) == p.Objective( ObjectiveEnum.NoColorSwitch ) );
		}
		else if( !p.IsFinished && !IsFinished )
		{
			return ( Progress == p.Progress );
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Hashes only the fields Equals compares in each state, so equal records hash alike. XOR of
	/// the three flags keeps only their parity, so coins-only and crystals-only records with the
	/// same time collide.
	/// </summary>
	public override int GetHashCode( )
	{
		if( IsFinished )
		{
			return _time.GetHashCode( ) ^
			_objectives[ 0 ].GetHashCode( ) ^
			_objectives[ 1 ].GetHashCode( ) ^
			_objectives[ 2 ].GetHashCode( );
		}
		else
		{
			return _progress.GetHashCode( );
		}
	}

	#endregion
}
