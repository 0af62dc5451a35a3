/// <summary>
/// Carries the world and level that the level scene plays across the scene load in static
/// properties.
/// </summary>
public static class MainGameSetup
{
	public static int WorldNum { get; private set; }
	public static int LevelNum { get; private set; }

	public static void Setup(int worldNum, int levelNum)
	{
		WorldNum = worldNum;
		LevelNum = levelNum;
	}
}
