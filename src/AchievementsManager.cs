/*
 * Decides which achievements the player has newly earned and reports them.
 * CheckAndReportNewAchievements loads the progress cached in a binary file under the persistent
 * data path, or starts from an empty record. It then tests each achievement whose cached progress
 * is below 100 against the player's level records and the static level layout. Each one that
 * qualifies is unlocked through Prime31's PlayGameServices and marked 100 in the cache. The cache
 * is written back before GameCenterManager is asked to load achievements, and reading the file
 * goes through a binder that limits which types may be rebuilt.
 */
using UnityEngine;
using System;
using NorbeDor;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class AchievementsManager
{
	/// <summary>
	/// Load and save both join this name to Application.persistentDataPath, so the two must agree.
	/// </summary>
	const string kAchievementsDynamicDataFileName = "Achievements.dat";

	#region Google PlayServices
	const string kCompleteAllObjectivesEverywhereAchievementID = "YOUR_COMPLETE_ALL_OBJECTIVES_EVERYWHERE_ACHIEVEMENT_ID";
	const string kCollectAllCoinsEverywhereAchievementID = "YOUR_COLLECT_ALL_COINS_EVERYWHERE_ACHIEVEMENT_ID";
	const string kCollectAllCrystalsEverywhereAchievementID = "YOUR_COLLECT_ALL_CRYSTALS_EVERYWHERE_ACHIEVEMENT_ID";
	const string kCompleteAllObjectivesSomewhereAchievementID = "YOUR_COMPLETE_ALL_OBJECTIVES_SOMEWHERE_ACHIEVEMENT_ID";
	const string k3StarsSomewhereAchievementID = "YOUR_3_STARS_SOMEWHERE_ACHIEVEMENT_ID";
	const string k3StarsEverywhereAchievementID = "3StarsEverywhere";
	const string kFinishHalfTheLevelsAchievementID = "YOUR_FINISH_HALF_THE_LEVELS_ACHIEVEMENT_ID";
	const string kFinishTheGameAchievementID = "YOUR_FINISH_THE_GAME_ACHIEVEMENT_ID";
	#endregion

	public static void CheckAndReportNewAchievements( PlayerDynamicData playerDynamicData, GameStaticData gameStaticData )
	{
		// A missing or unreadable file yields null, so a fresh empty record is used; every lookup
		// on it returns 0 and every achievement gets tested.
		AchievementsDynamicData achievementsDynamicData = LoadAchievementsDynamicData( );

		if( achievementsDynamicData == null )
		{
			achievementsDynamicData = new AchievementsDynamicData( );
		}

		string achievementID; // non const because unity feature...

		// Both counts include tutorial levels; only the objectives check below subtracts the
		// tutorials.
		int numberOfLevels = gameStaticData.NumberOfAllLevels;
		int numberOfTutorialLevels = gameStaticData.NumberOfTutorialLevels;

		#region Archievement: Complete all objectives everywhere
		achievementID = kCompleteAllObjectivesEverywhereAchievementID;

		// The below-100 guard skips achievements already recorded as complete, so a recorded
		// unlock is not reported again.
		if( achievementsDynamicData[ achievementID ] < 100.0f )
		{
			// Example: 20 levels with 2 tutorials and 3 objectives each give 54. The player's
			// total, summed over every stored level record, must match exactly.
			int numberOfObjectives =  ( numberOfLevels - numberOfTutorialLevels ) * LevelDynamicData.kNumberOfObjectives;
			if( playerDynamicData.NumberOfCompletedObjectives == numberOfObjectives )
			{

				_ReportAchievement( achievementID, 100.0f, achievementsDynamicData );
			}
		}
		#endregion


		#region Achievement: Collect all coins everywhere
		achievementID = kCollectAllCoinsEverywhereAchievementID;

		if( achievementsDynamicData[ achievementID ] < 100.0f )
		{
			bool allTaken = true;
			// The outer condition tests allTaken, so the inner break is enough to end both loops
			// at the first non-tutorial level missing its coins. Calling WorldData and LevelData
			// here creates empty player records for levels not yet played.
			for( int worldNum = 0; allTaken && worldNum < gameStaticData.Worlds.Length; worldNum++ )
			{
				for( int levelNum = 0; levelNum < gameStaticData.Worlds[ worldNum ].Levels.Length; levelNum++ )
				{
					if( !gameStaticData.Worlds[ worldNum ].Levels[ levelNum ].IsTutorial
					    && !playerDynamicData.WorldData( worldNum ).LevelData( levelNum ).Objective( LevelDynamicData.ObjectiveEnum.Coins ) )
					{
						allTaken = false;
						break;
					}
				}
			}

			if( allTaken )
			{
				_ReportAchievement( achievementID, 100.0f, achievementsDynamicData );
			}
		}
		#endregion

		#region Achievment: Collect all crystals everywhere
		achievementID = kCollectAllCrystalsEverywhereAchievementID;
		// Same scan as the coins check, testing the crystals objective instead.
		if( achievementsDynamicData[ achievementID ] < 100.0f )
		{
			bool allTaken = true;
			for( int worldNum = 0; allTaken && worldNum < gameStaticData.Worlds.Length; worldNum++ )
			{
				for( int levelNum = 0; levelNum < gameStaticData.Worlds[ worldNum ].Levels.Length; levelNum++ )
				{
					if( !gameStaticData.Worlds[ worldNum ].Levels[ levelNum ].IsTutorial
					    && !playerDynamicData.WorldData( worldNum ).LevelData( levelNum ).Objective( LevelDynamicData.ObjectiveEnum.Crystals ) )
					{
						allTaken = false;
						break;
					}
				}
			}

			if( allTaken )
			{
				_ReportAchievement( achievementID, 100.0f, achievementsDynamicData );
			}
		}
		#endregion

		#region Achievement: Complete all objectives somewhere
		achievementID = kCompleteAllObjectivesSomewhereAchievementID;

		if( achievementsDynamicData[ achievementID ] < 100.0f )
		{
			bool foundObjectives = false;
			// Inverse scan: it stops at the first non-tutorial level with all objectives done, and
			// !foundObjectives in the outer condition ends both loops after the inner break.
			for( int worldNum = 0; !foundObjectives && worldNum < gameStaticData.Worlds.Length; worldNum++ )
			{
				for( int levelNum = 0; levelNum < gameStaticData.Worlds[ worldNum ].Levels.Length; levelNum++ )
				{
					if( !gameStaticData.Worlds[ worldNum ].Levels[ levelNum ].IsTutorial
					    && playerDynamicData.WorldData( worldNum ).LevelData( levelNum ).AllObjectivesCompleted )
					{
						foundObjectives = true;
						break;
					}
				}
			}

			if( foundObjectives )
			{
				_ReportAchievement( achievementID, 100.0f, achievementsDynamicData );
			}
		}
		#endregion

		#region Achievement: 3 Stars somewhere
		achievementID = k3StarsSomewhereAchievementID;

		if( achievementsDynamicData[ achievementID ] < 100.0f )
		{
			bool found3Stars = false;
			for( int worldNum = 0; !found3Stars && worldNum < gameStaticData.Worlds.Length; worldNum++ )
			{
				for( int levelNum = 0; levelNum < gameStaticData.Worlds[ worldNum ].Levels.Length; levelNum++ )
				{
					var levelStaticData = gameStaticData.Worlds[ worldNum ].Levels[ levelNum ];
					var levelDynamicData = playerDynamicData.WorldData( worldNum ).LevelData( levelNum );

					// A level counts as three stars when it is finished with a time at or below
					// its gold medal time, so an equal time qualifies.
					if( !levelStaticData.IsTutorial
					    && levelDynamicData.IsFinished
					    && levelDynamicData.Time <= levelStaticData.TimeForGoldMedal )
					{
						found3Stars = true;
						break;
					}
				}
			}

			if( found3Stars )
			{
				_ReportAchievement( achievementID, 100.0f, achievementsDynamicData );
			}
		}
		#endregion

		#region Achievement: 3 Stars everywhere
		achievementID = k3StarsEverywhereAchievementID;

		if( achievementsDynamicData[ achievementID ] < 100.0f )
		{
			bool all3Stars = true;
			for( int worldNum = 0; all3Stars && worldNum < gameStaticData.Worlds.Length; worldNum++ )
			{
				for( int levelNum = 0; levelNum < gameStaticData.Worlds[ worldNum ].Levels.Length; levelNum++ )
				{
					var levelStaticData = gameStaticData.Worlds[ worldNum ].Levels[ levelNum ];
					var levelDynamicData = playerDynamicData.WorldData( worldNum ).LevelData( levelNum );

					if( !levelStaticData.IsTutorial )
					{
						// Any non-tutorial level that is unfinished or slower than its gold time,
						// even by a fraction, clears all3Stars and ends the scan.
						if( !levelDynamicData.IsFinished || levelDynamicData.Time > levelStaticData.TimeForGoldMedal )
						{
							all3Stars = false;
							break;
						}
					}
				}
			}

			if( all3Stars )
			{
				_ReportAchievement( achievementID, 100.0f, achievementsDynamicData );
			}
		}
		#endregion

		#region Achievement: Finish half the levels
		achievementID = kFinishHalfTheLevelsAchievementID;

		// Integer division rounds down: with 25 levels, 12 finished levels qualify. Tutorial
		// levels count on both sides of the comparison.
		if( achievementsDynamicData[ achievementID ] < 100.0f
			&& playerDynamicData.NumberOfFinishedLevels >= numberOfLevels / 2 )
		{
			_ReportAchievement( achievementID, 100.0f, achievementsDynamicData );
		}
		#endregion

		#region Achievement: Finish the game
		achievementID = kFinishTheGameAchievementID;

		// The finished count must equal the total, tutorials included.
		if( achievementsDynamicData[ achievementID ] < 100.0f
		    && playerDynamicData.NumberOfFinishedLevels == numberOfLevels )
		{
			_ReportAchievement( achievementID, 100.0f, achievementsDynamicData );
		}
		#endregion

		// The cache is saved after every check, whether or not anything was unlocked.
		SaveAchievementsDynamicData( achievementsDynamicData );
		PersistentSingleton<GameCenterManager>.Instance.LoadAchievements( );
	}

	/// <summary>
	/// Unlocks the achievement through Prime31's PlayGameServices and then records it as 100 in the
	/// cache, which is what the below-100 guards read.
	/// </summary>
	static void _ReportAchievement( string achievementID, float progress, AchievementsDynamicData achievementsDynamicData )
	{
		Prime31.PlayGameServices.unlockAchievement( achievementID, true );

		achievementsDynamicData.SetAchievementProgress( achievementID, 100.0f );
	}

	#region AchievementsDynamicData
	/// <summary>
	/// Replaces the whole cache with the percentages of the given achievements. A null array leaves
	/// the cache untouched, while an empty one clears it.
	/// </summary>
	static void RefreshAchievementsDynamicDataWithAchievements( AchievementsDynamicData achievementsDynamicData, Achievement[] achievements )
	{
		if( achievements == null )
		{
			return;
		}

		achievementsDynamicData.Clear( );

		foreach( var achievement in achievements )
		{
			achievementsDynamicData.SetAchievementProgress( achievement.Identifier, achievement.PercentComplete );
		}
	}

	static AchievementsDynamicData LoadAchievementsDynamicData( )
	{
		string path = Application.persistentDataPath + "/" + kAchievementsDynamicDataFileName;

		if( !File.Exists( path ) )
		{
			return null;
		}

		AchievementsDynamicData achievementsDynamicData = null;

		var bf = new BinaryFormatter( );
		// The binder throws on an unexpected type while reading; the catch below turns that into a
		// null result, like a missing file.
		bf.Binder = new AchievementsDynamicDataBinder( );
		try
		{
			// Any read or type failure is treated as no saved record; the stream is closed either
			// way.
			using( FileStream file = File.Open( path, FileMode.Open ) )
			{
				achievementsDynamicData = (AchievementsDynamicData)bf.Deserialize( file );
			}
		}
		catch
		{
			achievementsDynamicData = null;
		}

		return achievementsDynamicData;
	}

	static void SaveAchievementsDynamicData( AchievementsDynamicData achievementsDynamicData )
	{
		string path = Application.persistentDataPath + "/" + kAchievementsDynamicDataFileName;

		var bf = new BinaryFormatter( );
		// File.Create replaces any existing file, so each save writes the whole record anew.
		FileStream file = File.Create( path );
		bf.Serialize( file, achievementsDynamicData );
		file.Close( );
	}

	// Only lets the saved achievement progress and the generic collections it holds be read back.
	sealed class AchievementsDynamicDataBinder : SerializationBinder
	{
		/// <summary>
		/// Resolves the type from its name and assembly. A name that does not resolve gives null,
		/// which IsAllowed rejects, so deserialization stops with a SerializationException.
		/// </summary>
		public override Type BindToType( string assemblyName, string typeName )
		{
			Type type = Type.GetType( typeName + ", " + assemblyName );

			if( !IsAllowed( type ) )
			{
				throw new SerializationException( "Unexpected type in achievements data." );
			}

			return type;
		}

		/// <summary>
		/// Recursive: arrays are judged by their element type and generic types by every type
		/// argument. Example: Dictionary&lt;string, float&gt; passes, as does an array of
		/// KeyValuePair&lt;string, float&gt;, but one argument outside the list fails the whole
		/// type.
		/// </summary>
		static bool IsAllowed( Type type )
		{
			if( type == null )
			{
				return false;
			}
			if( type == typeof( AchievementsDynamicData ) || type == typeof( string ) || type == typeof( float ) )
			{
				return true;
			}
			if( type.IsArray )
			{
				return IsAllowed( type.GetElementType( ) );
			}
			// Generic types qualify only from System.Collections.Generic in the same assembly as
			// object, so a type declared elsewhere under that namespace is refused.
			if( type.IsGenericType && type.Namespace == "System.Collections.Generic" && type.Assembly == typeof( object ).Assembly )
			{
				foreach( var argument in type.GetGenericArguments( ) )
				{
					if( !IsAllowed( argument ) )
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
	}
	#endregion
}
