// Stand-in for the Game Center manager: Game Center is not on this platform, so the local player is the Play Games one.
using UnityEngine;

public class GameCenterManager : MonoBehaviour
{
	public bool IsLocalPlayerAuthenticated => Prime31.PlayGameServices.SignedIn;

	public void LoadAchievements()
	{
		ServiceLog.Print("GameCenterManager.LoadAchievements");
	}
}
