using UnityEngine;

/// <summary>
/// Effects shared by the level's pickups.
/// </summary>
public class GlobalEffects : Singleton<GlobalEffects>
{
	public ParticleSystem _circlePS;

	private void Awake()
	{
		#region Null Checks
		Check.Null(_circlePS);
		#endregion
	}
}
