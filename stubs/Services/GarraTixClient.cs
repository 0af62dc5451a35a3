// Stand-in for the GarraTix "more games" client: prints the call.
public static class GarraTixClient
{
	public static void ShowMoreGames()
	{
		ServiceLog.Print("GarraTixClient.ShowMoreGames");
	}
}
