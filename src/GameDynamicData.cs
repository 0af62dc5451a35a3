/*
 * Holds the save records of each player and hands out the current player's record.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class GameDynamicData
{
	public GameDynamicData( )
	{
	}

	#region Fields

	[UnityEngine.SerializeField]
	PlayerDynamicData[] _players;
	[UnityEngine.SerializeField]
	int _currentPlayerNum;

	#endregion

	#region Properties
	public int CurrentPlayerNum { get { return _currentPlayerNum; } }
	public PlayerDynamicData CurrentPlayerData { get { return PlayerData( CurrentPlayerNum ); } }

	#endregion

	#region Methods

	/// <summary>
	/// Grows the array to hold playerNum and creates a missing entry, so reading any player,
	/// including through CurrentPlayerData, returns a record and may add one.
	/// </summary>
	public PlayerDynamicData PlayerData( int playerNum )
	{
		_players = ArrayHelpers.CreateOrEnlargeArray( _players, playerNum + 1 );

		if( _players[ playerNum ] == null )
		{
			_players[ playerNum ] = new PlayerDynamicData( );
		}

		return _players[ playerNum ];
	}

	#endregion
}
