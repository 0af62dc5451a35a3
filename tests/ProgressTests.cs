// Progress (saved, loaded, reset) and the rules it rests on: merging results, level data equality and
// objectives, world and player counts, medal times.
using UnityEngine;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// Reads the current player's world 0 data for the given level.
    /// </summary>
    static LevelDynamicData Saved(int level) => PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(0, level);

    [Fact]
    public void ResultSavedOnPauseIsLoadedAtNextStartAndResetClearsIt()
    {
        var g = new Game("Settings");
        // As GameplayManager stores a finished level.
        PersistentSingleton<GameDataManager>.Instance.SetLevelDynamicDataForCurrentPlayer(0, 5, new LevelDynamicData(true, 1, true, false, false, 42.5f));
        // Going to the background saves the result; a later start with the same data loads it.
        g.Do("background");
        var later = new Game("Settings", g.Data); // a new start without a quit: the pause save is what is kept
        Assert.Equal(42.5f, Saved(5).Time);
        Assert.True(Saved(5).Objective(LevelDynamicData.ObjectiveEnum.Coins));
        later.Do("click ResetProgressButton", "wait 1", "click ResetYesButton", "wait 1");
        Assert.False(Saved(5).IsFinished);
        later.Quit();
        // The cleared level stays cleared after a quit and a new start.
        new Game("Settings", g.Data);
        Assert.False(Saved(5).IsFinished);
        Assert.Empty(g.Errors);
        Assert.Empty(later.Errors);
    }

    [Theory]
    [InlineData(true, 40f, true, 50f, 40f)]   // both finished: the lower time
    [InlineData(true, 40f, false, 30f, 40f)]  // only the first finished: its time, not the other's
    [InlineData(false, 30f, true, 50f, 50f)]  // only the second finished
    [InlineData(false, 30f, false, 20f, 0f)]  // neither: no time
    public void MergeKeepsTheBestOfBoth(bool finished0, float time0, bool finished1, float time1, float time)
    {
        // Progress takes the larger value (0.2 and 0.6 give 0.6) and each objective is set if
        // either side has it. The time is the lowest among finished results only, or 0 when
        // neither finished.
        var merged = GameDataManager.MergeLevelDynamicData(
            new LevelDynamicData(finished0, 0.2f, true, false, false, time0),
            new LevelDynamicData(finished1, 0.6f, false, true, false, time1));
        Assert.Equal(finished0 || finished1, merged.IsFinished);
        Assert.Equal(time, merged.Time);
        Assert.Equal(0.6f, merged.Progress);
        Assert.True(merged.Objective(LevelDynamicData.ObjectiveEnum.Coins));
        Assert.True(merged.Objective(LevelDynamicData.ObjectiveEnum.Crystals));
        Assert.False(merged.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch));
    }

    [Fact]
    public void FinishedLevelsCompareTimeAndObjectivesUnfinishedOnlyProgress()
    {
        var finished = new LevelDynamicData(true, 0.5f, true, false, false, 40f);
        var sameButProgress = new LevelDynamicData(true, 0.9f, true, false, false, 40f);
        // A finished level compares time and objectives but not progress, and its hash follows the
        // same rule.
        Assert.True(finished.Equals(sameButProgress));
        Assert.Equal(finished.GetHashCode(), sameButProgress.GetHashCode());
        Assert.False(finished.Equals(new LevelDynamicData(true, 0.5f, true, false, false, 41f)));
        Assert.False(finished.Equals(new LevelDynamicData(true, 0.5f, true, false, true, 40f)));

        var unfinished = new LevelDynamicData(false, 0.5f, true, false, false, 0f);
        var sameProgress = new LevelDynamicData(false, 0.5f, false, true, true, 9f);
        // An unfinished level compares only progress and the finished flag. Objectives and time
        // are ignored, and null is never equal.
        Assert.True(unfinished.Equals(sameProgress));
        Assert.Equal(unfinished.GetHashCode(), sameProgress.GetHashCode());
        Assert.False(unfinished.Equals(new LevelDynamicData(false, 0.6f, true, false, false, 0f)));
        Assert.False(unfinished.Equals(LevelDynamicData.LevelDynamicDataWithFinished(unfinished, true)));
        Assert.False(unfinished.Equals(null));
    }

    [Fact]
    public void ObjectivesCountAndUnlockNoColorSwitchOnlyWhenFinishedWithCoinsAndCrystals()
    {
        var run = new LevelDynamicData(false, 0.3f, true, true, false, 0f);
        // Each objective flag that is set counts, even on an unfinished run.
        Assert.Equal(2, run.NumberOfCompletedObjectives);
        Assert.False(run.CanCompleteNoColorSwitchObjective);
        var finished = LevelDynamicData.LevelDynamicDataWithFinished(run, true);
        Assert.True(finished.CanCompleteNoColorSwitchObjective);
        Assert.False(run.IsFinished); // the creators copy
        // Without crystals, no colour switch is out of reach again, even though the level is
        // finished.
        Assert.False(LevelDynamicData.LevelDynamicDataWithCrystalsObjective(finished, false).CanCompleteNoColorSwitchObjective);
        Assert.False(finished.AllObjectivesCompleted);
        Assert.True(LevelDynamicData.LevelDynamicDataWithNoColorSwitchObjective(finished, true).AllObjectivesCompleted);
    }

    [Fact]
    public void WorldAndPlayerCountsSumRealAndPresentedLevelsApart()
    {
        var player = new PlayerDynamicData();
        Assert.Equal(0, player.NumberOfFinishedLevels + player.NumberOfCompletedObjectives + player.NumberOfPresentedCompletedObjectives);
        var world = player.WorldData(0);
        Assert.Equal(0, world.NumberOfFinishedLevels + world.NumberOfCompletedObjectives + world.NumberOfPresentedFinishedLevels + world.NumberOfPresentedCompletedObjectives);
        world.SetLevelData(0, new LevelDynamicData(true, 1, true, true, true, 20f));
        world.SetLevelData(3, new LevelDynamicData(false, 0.5f, true, false, false, 0f));
        world.SetLevelData(24, new LevelDynamicData(true, 1, false, false, false, 30f));
        world.SetPresentedLevelData(0, new LevelDynamicData(true, 1, true, false, false, 20f));
        player.WorldData(2).SetLevelData(1, new LevelDynamicData(true, 1, false, true, false, 25f)); // world 1 stays empty
        // In world 0, levels 0 and 24 are finished. Objectives count as 3 + 1 + 0 = 4, since the
        // unfinished level 3 still counts its coins.
        Assert.Equal(2, world.NumberOfFinishedLevels);
        Assert.Equal(4, world.NumberOfCompletedObjectives);
        Assert.Equal(1, world.NumberOfPresentedFinishedLevels);
        // The player sums the worlds: 2 + 1 finished levels and 4 + 1 objectives. Presented data
        // counts apart, giving only level 0's single objective.
        Assert.Equal(3, player.NumberOfFinishedLevels);
        Assert.Equal(5, player.NumberOfCompletedObjectives);
        Assert.Equal(1, player.NumberOfPresentedCompletedObjectives);
        Assert.Equal(20f, world.LevelData(0).Time); // growing to level 24 kept the earlier levels
    }

    [Theory]
    [InlineData(30f, Medal.MedalTypeEnum.Gold, 0f)]
    [InlineData(30.01f, Medal.MedalTypeEnum.Silver, 30f)]
    [InlineData(40f, Medal.MedalTypeEnum.Silver, 30f)]
    [InlineData(40.01f, Medal.MedalTypeEnum.Bronze, 40f)]
    public void MedalAndNextMedalTimeAtEachBoundary(float time, Medal.MedalTypeEnum medal, float next)
    {
        var level = ScriptableObject.CreateInstance<LevelStaticData>().Set("_timeForGoldMedal", 30f).Set("_timeForSilverMedal", 40f);
        // Limits are inclusive: 30 is gold and 30.01 is silver; 40 is silver and 40.01 is bronze.
        Assert.Equal(medal, level.MedalTypeForTime(time));
        // The next medal time is the limit of the medal above: 30 for silver, 40 for bronze, and 0
        // once gold is held.
        Assert.Equal(next, level.NextMedalTimeForTime(time));
    }
}
