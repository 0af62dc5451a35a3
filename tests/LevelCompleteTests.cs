// Level complete, achievements and the level-complete leaderboard, and the
// screen's own rules: record, time text carry, next medal.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the level-complete screen by storing each result as a finished run would and then opening
/// the scene, instead of playing through each level.
/// </summary>
public class LevelCompleteTests
{
    /// <summary>
    /// Prefix of the show lines for texts under the level-complete screen.
    /// </summary>
    const string Root = "text LevelCompleteController/";

    // Plays level (0-based, world 0) a moment, finishes it as GameplayManager does, opens LevelComplete and waits.
    static string[] Finish(Game g, int level, float time, bool coins, bool crystals, bool noSwitch = false, string wait = "7")
    {
        var data = PersistentSingleton<GameDataManager>.Instance;
        MainGameSetup.Setup(0, level);
        // Loads the level's own scene first, so that LevelComplete is reached from a level as in
        // play.
        SceneManager.LoadScene(data.LevelStaticData(0, level).SceneName);
        // The returned lines start here and cover the moment of play and the LevelComplete screen.
        int from = g.Log.Count;
        g.Do("wait 0.1");
        // Read before the store below, so LevelCompleteSetup gets the previous best; the screen
        // compares the run with it for DifferenceText and the record fireworks.
        var old = data.LevelDynamicDataForCurrentPlayer(0, level);
        // The no-switch objective counts only when the previously stored result allows it.
        var run = new LevelDynamicData(true, 1f, coins, crystals, noSwitch && old.CanCompleteNoColorSwitchObjective, time);
        data.SetLevelDynamicDataForCurrentPlayer(0, level, GameDataManager.MergeLevelDynamicData(old, run));
        // Coins become 5 of 5 or 3 of 5, and crystals 2 of 2 or 1 of 2; with crystals false the
        // screen shows 1<size=30> / 2</size>.
        LevelCompleteSetup.Setup(0, level, time, coins ? 5 : 3, 5, crystals ? 2 : 1, 2, old);
        // The leaderboard takes whole milliseconds, so 3.21 s reports 3210, which the leaderboard
        // then shows as 0:03.210.
        PersistentSingleton<LeaderboardsManager>.Instance.ReportScore(data.LevelStaticData(0, level).AndroidLeaderboardID, Mathf.RoundToInt(time * 1000));
        SceneManager.LoadScene("LevelComplete");
        g.Do("wait " + wait);
        return g.Log.Skip(from).ToArray();
    }

    // The medals on screen, as name=type.
    static string Medals() => string.Join(" ", Engine.Components<Medal>().Select(m => m.name + "=" + m.MedalType));

    static string[] Unlocked(string[] log) => log.Where(l => l.StartsWith("service PlayGameServices.unlockAchievement")).ToArray();

    [Fact]
    public void LevelCompleteShowsTheResultAndLeaves()
    {
        // Level05 finished by play, as in the README: gold 12 s, silver 14 s.
        var g = new Game("Level05");
        var log = g.Do("wait 3", "tap right", "wait 1.9", "tap right", "wait 2.5", "tap right", "wait 0.6", "tap left", "wait 12");
        Assert.Contains("scene LevelComplete", log);
        var show = g.Show();
        // 12.783 s misses gold, so the medal is Silver and the next-medal panel shows the gold
        // time, 0:12.000.
        Assert.Contains(Root + "TimeText: 0:12.783", show);
        Assert.Contains(Root + "LevelNameText: Warm Up", show);
        Assert.Equal("Medal=Silver YourBestTimeMedal=Silver NextMedalMedal=Gold", Medals());
        Assert.Contains(Root + "NextMedal/NextMedalTimeText: 0:12.000", show);
        Assert.Subset(show.ToHashSet(), new[] { "button LevelCompleteController/RestartButton", "button LevelCompleteController/ContinueButton" }.ToHashSet());
        Assert.Contains("scene LevelSelection", g.Do("click ContinueButton", "wait 1"));

        log = Finish(g, 5, 25f, true, false); // first finish of Level06: gold 12.1 s, silver 14.1 s
        show = g.Show();
        Assert.Contains(Root + "TimeText: 0:25.000", show);
        // Empty on a first finish, because there is no earlier time to compare with.
        Assert.Contains(Root + "DifferenceText: ", show);
        Assert.Contains(Root + "LevelNameText: Stepping Stones", show);
        Assert.Contains(Root + "LevelNumText: 6", show);
        Assert.Equal("Medal=Bronze YourBestTimeMedal=Bronze NextMedalMedal=Silver", Medals());
        Assert.Contains(Root + "NextMedal/NextMedalTimeText: 0:14.100", show);
        Assert.Contains(Root + "CrystalsCircle/ProgressText: 1<size=30> / 2</size>", show);
        Assert.DoesNotContain(show, l => l.Contains("CoinsCircle/ProgressText")); // dropped chameleon
        Assert.Contains(log, l => l.StartsWith("sound objective0"));
        Assert.Contains(log, l => l.StartsWith("sound fireworks")); // a first finish is a record
        Assert.Contains("scene HintMenu", g.Do("cancel", "wait 1")); // restart: the speed-up hint first

        // Against the stored 25 s this gives 13.5 − 25 = −11.5 s, and 13.5 s is within silver
        // (14.1 s) but not gold (12.1 s).
        log = Finish(g, 5, 13.5f, true, true);
        show = g.Show();
        Assert.Contains(Root + "TimeText: 0:13.500", show);
        Assert.Contains(Root + "DifferenceText: (-0:11.500)", show);
        Assert.Contains(Root + "YourBestTimeText: 0:13.500", show);
        Assert.Equal("Medal=Silver YourBestTimeMedal=Silver NextMedalMedal=Gold", Medals());
        Assert.Contains(Root + "NextMedal/NextMedalTimeText: 0:12.100", show);
        // The coins objective was already earned by the first finish, so only the new crystals
        // objective plays a sound.
        Assert.DoesNotContain(log, l => l.StartsWith("sound objective0"));
        Assert.Contains(log, l => l.StartsWith("sound objective1"));
        Assert.Contains(log, l => l.StartsWith("sound unlock_lock")); // no colour switch can now be earned
        Assert.Contains(log, l => l.StartsWith("sound fireworks"));
        Assert.Contains("scene Level06", g.Do("click RestartButton", "wait 1"));

        log = Finish(g, 5, 13.5f, true, true); // the same time again is no record
        Assert.Contains(Root + "DifferenceText: (+0:00.000)", g.Show());
        Assert.DoesNotContain(log, l => l.StartsWith("sound fireworks"));
        Assert.Contains("scene LevelSelection", g.Do("click ContinueButton", "wait 1"));
        // A one-second wait, then submit leaves the screen the same way the continue button did
        // above.
        Finish(g, 5, 30f, false, false, wait: "1");
        Assert.Contains("scene LevelSelection", g.Do("submit", "wait 1"));

        Finish(g, 5, 30f, false, false, wait: "0.2"); // left while the jingle still fades in: it fades out and stops
        g.Do("cancel", "wait 0.6");
        // The jingle's source must have stopped within 0.6 s of leaving.
        Assert.False(Engine.Components<SingleLongSoundPlayer>().Single(p => p.name == "FinishedJingleSound").GetComponent<AudioSource>().isPlaying);
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void AchievementsAreReportedOnceAndKeptInTheirFile()
    {
        var g = new Game("Intro");
        // Exactly the gold time gives three stars; all objectives need a second finish without a switch.
        Assert.Equal(new[] { "service PlayGameServices.unlockAchievement YOUR_3_STARS_SOMEWHERE_ACHIEVEMENT_ID true" },
            Unlocked(Finish(g, 5, 12.1f, true, true, wait: "1")));
        // The second finish, without a switch, completes all three objectives; the first, at 12.1
        // s, already gave the three-star achievement, so only this one is reported.
        Assert.Equal(new[] { "service PlayGameServices.unlockAchievement YOUR_COMPLETE_ALL_OBJECTIVES_SOMEWHERE_ACHIEVEMENT_ID true" },
            Unlocked(Finish(g, 5, 13f, true, true, true, "1")));
        // Both achievements are already unlocked, so a better run reports neither.
        Assert.Empty(Unlocked(Finish(g, 5, 12f, true, true, true, "1")));
        g.Quit();
        Assert.True(File.Exists(Path.Combine(g.Data, "Achievements.dat")));
        // A new run on the same folder reads the achievements back from the file.
        var later = new Game("Intro", g.Data);
        Finish(later, 6, 17f, true, true, wait: "1");
        // Completing all objectives on another level reports nothing, because the achievement read
        // back from the file is already unlocked.
        Assert.Empty(Unlocked(Finish(later, 6, 17f, true, true, true, "1")));
        Assert.Empty(g.Errors);
        Assert.Empty(later.Errors);
    }

    [Fact]
    public void LeaderboardTopThreeShowsOnceAllObjectivesWereDoneAndScopeButtonsSwitch()
    {
        var g = new Game("Intro");
        // The first two finishes earn all objectives, which the leaderboard waits for; the third
        // finish then loads leaderboard_level11 for index 10.
        Finish(g, 10, 13f, true, true, wait: "1");
        Finish(g, 10, 13f, true, true, true, "1");
        var log = Finish(g, 10, 3.21f, true, true, true, "7");
        Assert.Contains("service PlayGameServices.loadScoresForLeaderboard leaderboard_level11 AllTime true false", log);
        var show = g.Show();
        Assert.Contains(Root + "Leaderboard/LeaderboardNamesText: 1 - Player", show);
        Assert.Contains(Root + "Leaderboard/LeaderboardTimesText: 0:03.210", show);
        // Friends is the starting scope at full alpha; the button of the scope not chosen is
        // dimmed to 0.3.
        Assert.Equal(1f, Game.Alpha("FriendsButton"));
        g.Do("click EveryoneButton");
        Assert.Equal(0.3f, Game.Alpha("FriendsButton"));
        Assert.Equal(1f, Game.Alpha("EveryoneButton"));
        Assert.Contains(Root + "Leaderboard/LeaderboardNamesText: 1 - Player", g.Show());
        Finish(g, 10, 14f, true, true, wait: "0.1"); // the scope is kept
        Assert.Equal(0.3f, Game.Alpha("FriendsButton"));
        Assert.Empty(g.Errors);
    }

    [Theory]
    [InlineData(12.1f, "0:12.100", "Medal=Gold YourBestTimeMedal=Gold")]                                // no further medal: panel hidden
    [InlineData(59.9996f, "1:00.000", "Medal=Bronze YourBestTimeMedal=Bronze NextMedalMedal=Silver")] // rounding carries into the minute
    public void TimeTextAndNextMedalPanel(float time, string text, string medals)
    {
        var g = new Game("Intro");
        Finish(g, 5, time, false, false, wait: "0.1");
        Assert.Contains(Root + "TimeText: " + text, g.Show());
        Assert.Equal(medals, Medals());
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void TutorialFinishCelebratesOnlyTheFirstTime()
    {
        var g = new Game("Intro");
        var log = Finish(g, 0, 30f, false, false, wait: "2");
        Assert.Contains(Root + "LevelNameText: First Steps", g.Show());
        Assert.Contains(log, l => l.StartsWith("sound fireworks"));
        // A second finish at the same time brings no fireworks, even on the tutorial.
        Assert.DoesNotContain(Finish(g, 0, 30f, false, false, wait: "2"), l => l.StartsWith("sound fireworks"));
        Assert.Empty(g.Errors);
    }
}
