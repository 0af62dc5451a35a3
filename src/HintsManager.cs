/*
 * Decides from the current player's saved data whether a hint should appear for a level, and
 * records that a hint was shown. The checks don't set the flags themselves. The matching WasShown
 * method must be called after a hint is shown, or the hint keeps qualifying.
 */
using UnityEngine;

public class HintsManager
{
    public enum HintsEnum
    {
        None,
        SpeedUpPickups,
        LateColorSwitch
    }

    public static bool ShouldShowSpeedUpPickupsHint(int worldNum, int levelNum)
    {
        // Both checks test the shown flag first and skip tutorial levels before reading the
        // player's progress.
        if (PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData.SpeedUpPickupsHintWasShown)
            return false;

        LevelStaticData staticLevelData = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
        if (staticLevelData.IsTutorial)
            return false;

        LevelDynamicData currentLevelData = PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(worldNum, levelNum);
        // The hint qualifies once at least one of the level's objectives is complete, for example
        // 1 of kNumberOfObjectives.
        if (currentLevelData.NumberOfCompletedObjectives == 0)
            return false;

        return true;
    }

    public static void SpeedUpPickupsHintWasShown()
        => PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData.SetSpeedUpPickupsHintWasShown();

    public static bool ShouldShowLateColorSwitchHint(int worldNum, int levelNum)
    {
        if (PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData.LateColorSwitchHintWasShown)
            return false;

        LevelStaticData staticLevelData = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
        if (staticLevelData.IsTutorial)
            return false;

        LevelDynamicData currentLevelData = PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(worldNum, levelNum);
        // The hint qualifies only when all objectives are complete. Such a level also meets the
        // speed-up condition, so both hints can qualify at once.
        if (currentLevelData.NumberOfCompletedObjectives == LevelDynamicData.kNumberOfObjectives)
            return true;

        return false;
    }

    public static void LateColorSwitchHintWasShown()
        => PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData.SetLateColorSwitchHintWasShown();
}
