// The level panel's time carry, the pause menu's Cancel count, and saves after unreadable files.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FaultTests
{
    /// <summary>
    /// The game data that the running Game reads; the tests write results into it directly instead
    /// of playing a level.
    /// </summary>
    static GameDataManager Data => PersistentSingleton<GameDataManager>.Instance;

    [Fact]
    public void LevelPanelCarriesRoundedMillisecondsIntoTheSeconds()
    {
        var g = new Game("LevelSelection");
        // 59.9996 s is 59999.6 ms, which rounds to 60000 ms, so the panel must show 1:00.000 and
        // not 0:60.000.
        var best = new LevelDynamicData(true, 1, false, false, false, 59.9996f);
        Data.SetLevelDynamicDataForCurrentPlayer(0, 0, best);
        // Stored as the presented result too, as for a level already shown on an earlier visit.
        Data.SetPresentedLevelDynamicDataForCurrentPlayer(0, 0, best);
        SceneManager.LoadScene("LevelSelection");
        g.Do("wait 1");
        var time = g.Show().First(l => l.Contains("TimeText"));
        Assert.EndsWith(": 1:00.000", time);
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void PauseMenuAsksForCancelTwiceInEveryPause()
    {
        var g = new Game("Level05");
        // First pause: one Cancel, then left by the continue button; second pause: one Cancel.
        g.Do("wait 1", "key Cancel", "key Cancel", "click ContinueButton", "wait 0.5", "key Cancel", "key Cancel");
        Assert.Contains(g.Show(), l => l.StartsWith("game state=Paused"));
        // This Cancel is the second of this pause and resumes play; had the first pause's Cancel
        // still counted, the game would already have been Playing at the check above.
        g.Do("key Cancel");
        Assert.Contains(g.Show(), l => l.StartsWith("game state=Playing"));
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void ProgressAndAchievementsAreSavedAfterUnreadableFiles()
    {
        var data = Directory.CreateTempSubdirectory("game").FullName;
        // Both files exist but cannot be read, so the Game below must start from empty progress
        // and achievements.
        File.WriteAllText(Path.Combine(data, "GameDynamicData.dat"), "unreadable");
        File.WriteAllText(Path.Combine(data, "Achievements.dat"), "unreadable");
        LevelCompleteSetup.Setup(0, 4, 10f, 1, 1, 1, 1, new LevelDynamicData());
        var g = new Game("LevelComplete", data);
        Assert.False(Data.LevelDynamicDataForCurrentPlayer(0, 4).IsFinished); // started fresh
        // As GameplayManager stores a finished level before LevelComplete checks the achievements.
        Data.SetLevelDynamicDataForCurrentPlayer(0, 4, new LevelDynamicData(true, 1, true, true, true, 10f));
        LevelCompleteSetup.Setup(0, 4, 10f, 1, 1, 1, 1, new LevelDynamicData());
        SceneManager.LoadScene("LevelComplete");
        g.Do("wait 1");
        // Ends the run so that the files are written for the later Game on the same folder.
        g.Quit();

        LevelCompleteSetup.Setup(0, 4, 10f, 1, 1, 1, 1, new LevelDynamicData());
        var later = new Game("LevelComplete", data);
        Assert.Equal(10f, Data.LevelDynamicDataForCurrentPlayer(0, 4).Time);
        // The unlock appears once across both runs: the later run opens LevelComplete on the same
        // stored finish and must find the achievement in the file the first run wrote.
        Assert.Single(g.Log.Concat(later.Log), l => l.Contains("unlockAchievement YOUR_3_STARS_SOMEWHERE"));
        Assert.Empty(g.Errors.Concat(later.Errors));
    }
}
