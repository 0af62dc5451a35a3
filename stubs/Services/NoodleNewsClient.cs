// Stand-in for the NoodleNews news client: prints each call; there is never a push campaign or a creative to show.
namespace HMiOSUnityKit
{
	public static class NoodleNewsClient
	{
		public static void StartSession(string store)
		{
			ServiceLog.Print("NoodleNewsClient.StartSession", store);
		}

		public static bool ShowPushCampaign()
		{
			ServiceLog.Print("NoodleNewsClient.ShowPushCampaign");
			return false;
		}

		public static void ShowCreative()
		{
			ServiceLog.Print("NoodleNewsClient.ShowCreative");
		}
	}
}
