// Stand-in for the Game Center manager: Game Center is not on this platform, so no local player is signed in to it.
using UnityEngine;

public class GameCenterManager : MonoBehaviour
{
	public bool IsLocalPlayerAuthenticated => false;

	public void LoadAchievements()
	{
		ServiceLog.Print("GameCenterManager.LoadAchievements");
	}
}
