using UnityEngine;

public class LocalSettings
{
	public LocalSettings( )
	{
	}

	#region LocalSettingsKeys
	static string kLevelSelelectionLeaderboardScopeKey = "LevelSelelectionLeaderboardScope";
	static string kMusicVolumeKey = "MusicVolume";
	static string kSoundVolumeKey = "SoundVolume";
	static string kGraphicsQualityKey = "GraphicsQuality";
	static string kScreenRecordingKey = "ScreenRecor";
	#endregion

	#region Events
	public static event System.Action<LeaderboardsManager.LeaderboardScope> LevelSelelectionLeaderboardScopeHasChangedEvent;
	public static event System.Action<float> MusicVolumeHasChangedEvent;
	public static event System.Action<float> SoundVolumeHasChangedEvent;
	#endregion

	#region LocalSettings
	public static LeaderboardsManager.LeaderboardScope LevelSelelectionLeaderboardScope
	{
		get { return (LeaderboardsManager.LeaderboardScope)PlayerPrefs.GetInt( kLevelSelelectionLeaderboardScopeKey ); }
		set
		{
			PlayerPrefs.SetInt( kLevelSelelectionLeaderboardScopeKey, (int)value );
			if( LevelSelelectionLeaderboardScopeHasChangedEvent != null )
			{
				LevelSelelectionLeaderboardScopeHasChangedEvent( value );
			}
		}
	}
	public static float MusicVolume
	{
		get
		{
			if( PlayerPrefs.HasKey( kMusicVolumeKey ) )
			{
				return PlayerPrefs.GetFloat( kMusicVolumeKey );
			}
			else
			{
				return 0.4f;
			}
		}
		set
		{
			PlayerPrefs.SetFloat( kMusicVolumeKey, value );

			if( MusicVolumeHasChangedEvent != null )
			{
				MusicVolumeHasChangedEvent( value );
			}
		}
	}
	public static float SoundVolume
	{
		get
		{
			if( PlayerPrefs.HasKey( kSoundVolumeKey ) )
			{
				return PlayerPrefs.GetFloat( kSoundVolumeKey );
			}
			else
			{
				return 1.0f;
			}
		}
		set
		{
			PlayerPrefs.SetFloat( kSoundVolumeKey, value );

			if( SoundVolumeHasChangedEvent != null )
			{
				SoundVolumeHasChangedEvent( value );
			}
		}
	}
	public static int GraphicsQuality
	{
		get
		{
			if( PlayerPrefs.HasKey( kGraphicsQualityKey ) )
			{
				return PlayerPrefs.GetInt( kGraphicsQualityKey );
			}
			else
			{
				return 2;
			}
		}
		set { PlayerPrefs.SetInt( kGraphicsQualityKey, value ); }
	}
	public static bool ScreenRecording
	{
		get
		{
			if( PlayerPrefs.HasKey( kScreenRecordingKey ) )
			{
				return ( PlayerPrefs.GetInt( kScreenRecordingKey ) == 1 );
			}
			else
			{
				bool screenRecording = false;
#if UNITY_EDITOR
				screenRecording = false;
#endif
				return screenRecording;
			}
		}
		set { PlayerPrefs.SetInt( kScreenRecordingKey, value ? 1 : 0 ); }
	}
	#endregion
}
