using UnityEngine;

/// <summary>
/// The level's managers.
/// </summary>
public class CoreManagers : Singleton<CoreManagers>
{
	public HUDManager _HUDManager;

	private void Awake()
	{
		#region Null Checks
		Check.Null(_HUDManager);
		#endregion
	}
}
