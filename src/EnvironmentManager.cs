using UnityEngine;

/// <summary>
/// The level's environment parts.
/// </summary>
public class EnvironmentManager : Singleton<EnvironmentManager>
{
	public LevelFinish _levelFinish;

	private void Awake()
	{
		#region Null Checks
		Check.Null(_levelFinish);
		#endregion
	}
}
