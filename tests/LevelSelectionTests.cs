// Level selection and the leaderboards on its panels, and the rules the panels rest on:
// the update animation's steps and the level states with their chameleon locks.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests
{
    const string Panel = "text LevelSelection/ScrollView/Container/LevelPanel(Clone)/Content/";

    static GameDataManager Data => PersistentSingleton<GameDataManager>.Instance;

    static LevelDynamicData Done(float time, int objectives) => new LevelDynamicData(true, 1, objectives > 0, objectives > 1, objectives > 2, time);

    // Stores a run's result as GameplayManager does (merged with the saved one); seen: shown on an earlier visit too.
    static void Save(int level, LevelDynamicData run, bool seen = true)
    {
        var merged = GameDataManager.MergeLevelDynamicData(Data.LevelDynamicDataForCurrentPlayer(0, level), run);
        Data.SetLevelDynamicDataForCurrentPlayer(0, level, merged);
        if (seen) Data.SetPresentedLevelDynamicDataForCurrentPlayer(0, level, merged);
    }

    // Opens the level selection at level, as the main menu sets it up, on data that seed stores first.
    static Game Open(int level, System.Action seed = null, string wait = "1")
    {
        var g = new Game("LevelSelection");
        seed?.Invoke();
        LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.MoveUp, 0, level);
        SceneManager.LoadScene("LevelSelection");
        g.Do("wait " + wait);
        return g;
    }

    // The panels' animation sounds, in order.
    static string Sounds(string[] log) =>
        string.Join(" ", log.Where(l => l.StartsWith("sound ")).Select(l => l.Split(' ')[1]).Where(s => !s.StartsWith("menu")));

    [Fact]
    public void PanelsShowSavedResultsAnimateTheNewOneAndStartALevel()
    {
        var g = Open(4, () =>
        {
            for (int i = 0; i < 4; i++) Save(i, Done(14 + i, 1));
            Save(4, new LevelDynamicData(false, 0.4f, false, false, false, 0));
            Save(4, Done(20.25f, 2), seen: false);
        }, "0.2");
        Assert.Contains("text LevelSelection/ChameleonCount/CountText: 4", g.Show()); // what was seen last time, then each pop
        g.Do("click BackButton", "wait 3.8"); // no input while the animation runs
        Assert.DoesNotContain("scene MainMenu", g.Log);
        Assert.Equal("level_progress reveal_objectives objective0 objective1 unlock_lock", Sounds(g.Log.ToArray()));
        var show = g.Show();
        Assert.Equal(new[] { "First Steps", "Hold On" }, show.Where(l => l.StartsWith(Panel + "LevelNameText")).Take(2).Select(l => l.Split(": ")[1]));
        Assert.Contains(Panel + "TimeText: 0:20.250", show);
        Assert.Contains("text LevelSelection/ChameleonCount/CountText: 6", show);
        Assert.Equal(4, show.Count(l => l.StartsWith(Panel + "Tutorial: Tutorial")));
        Assert.Equal("5 7 9 11 13 15 18 21 24 27 30 33", string.Join(" ", show.Where(l => l.StartsWith(Panel + "ChameleonLock/")).Select(l => l.Split(": ")[1])));
        g.Do("click LevelButton 5", "wait 1");
        Assert.Equal("scene HintMenu", g.Log.Last(l => l.StartsWith("scene")));
        Assert.Empty(g.Errors);
        g.Quit();

        var again = new Game("LevelSelection", g.Data); // the animation was seen and kept
        again.Do("wait 2");
        Assert.Equal("", Sounds(again.Log.ToArray()));
    }

    [Fact]
    public void PagesMoveByButtonsSwipeAndMoveAlertsShowAndBackLeaves()
    {
        var g = Open(0, () => { for (int i = 0; i < 5; i++) Save(i, Done(20, 0)); });
        // Pages 1, 2, 3, 2; leaving out any step opens another level.
        g.Do("click RightButton", "wait 1", "swipe left", "wait 1", "move right", "wait 1", "swipe right", "wait 1", "submit", "wait 1");
        Assert.Equal("scene Level03", g.Log.Last(l => l.StartsWith("scene")));

        g = Open(1); // Level02, locked: submit goes the way of its button
        foreach (var (command, alert) in new[] { ("submit", "LockedAlert"), ("click LevelButton 2", "LockedAlert"), ("click LevelButton 9", "NeedChameleonsAlert"), ("click ChameleonCountButton", "ChameleonCountAlert") })
        {
            g.Do(command, "wait 0.5");
            Assert.Contains($"button LevelSelection/{alert}/AlertButton", g.Show());
            g.Do("click AlertButton", "wait 0.5");
            Assert.DoesNotContain(g.Show(), l => l.Contains("Alert"));
        }
        g.Do("click BackButton", "wait 1");
        Assert.Equal("scene MainMenu", g.Log.Last(l => l.StartsWith("scene")));
        Assert.Empty(g.Errors);

        g = Open(0);
        g.Do("key Cancel", "wait 1");
        Assert.Equal("scene MainMenu", g.Log.Last(l => l.StartsWith("scene")));
    }

    [Fact]
    public void LeaderboardShowsTheSubmittedScoreAndKeepsTheScope()
    {
        var g = Open(19, () =>
        {
            Save(19, Done(1.234f, 0));
            PersistentSingleton<LeaderboardsManager>.Instance.ReportScore("leaderboard_level20", 1234);
        });
        var show = g.Show();
        Assert.Contains(Panel + "Leaderboard/Scores/NamesText: 1 - Player", show);
        Assert.Contains(Panel + "Leaderboard/Scores/TimesText: 0:01.234", show);
        Assert.Equal(0.3f, Game.Alpha("EveryoneButton"));
        g.Do("click EveryoneButton");
        Assert.Equal((1f, 0.3f), (Game.Alpha("EveryoneButton"), Game.Alpha("FriendsButton")));
        Assert.Contains(Panel + "Leaderboard/Scores/TimesText: 0:01.234", g.Show());
        g.Quit();

        new Game("LevelSelection", g.Data).Do("wait 1");
        Assert.Equal((1f, 0.3f), (Game.Alpha("EveryoneButton"), Game.Alpha("FriendsButton")));
    }

    [Fact]
    public void LeaderboardIsLoadedFromTheServiceOnceInFiveMinutes()
    {
        var g = Open(19, () => Save(19, Done(2f, 0)));
        g.Do("click LeftButton", "wait 1", "click RightButton", "wait 1");
        Assert.Equal(2, g.Log.Count(l => l.StartsWith("service PlayGameServices.loadScoresForLeaderboard leaderboard_level20")));

        // Signed out, a page that stays gives up at once and asks the service nothing.
        g = Open(18, () => { Save(18, Done(2f, 0)); PersistentSingleton<GooglePlayManager>.Instance.ForceSignout(); });
        g.Do("click LeftButton", "wait 1", "click RightButton", "wait 1");
        Assert.DoesNotContain(g.Log, l => l.StartsWith("service PlayGameServices.loadScoresForLeaderboard"));
    }

    // presented and real: progress below 1 is an unfinished level, 1 a finished one with that many objectives.
    [Theory]
    [InlineData(4, 0.2f, 0, 0.6f, 0, "level_progress")]
    [InlineData(3, 0f, 0, 1f, 1, "level_progress woosh0 objective0 unlock_lock")]
    [InlineData(4, 1f, 1, 1f, 3, "objective1 objective2")]
    public void UpdateAnimationStepsFromPresentedToReal(int level, float shown, int shownObjectives, float real, int objectives, string sounds)
    {
        LevelDynamicData Result(float progress, int n) => progress < 1 ? new LevelDynamicData(false, progress, false, false, false, 0) : Done(30, n);
        var g = Open(level, () =>
        {
            for (int i = 0; i < level; i++) Save(i, Done(20, 0));
            Save(level, Result(shown, shownObjectives));
            Save(level, Result(real, objectives), seen: false);
        }, "4");
        Assert.Equal(sounds, Sounds(g.Log.ToArray()));
        Assert.Empty(g.Errors);
    }

    // Level 9 (index 8) needs 5 chameleons and level 8 finished; each finished level gives up to 3.
    [Theory]
    [InlineData(8, 5, LevelPanel.LevelStateEnum.Unfinished, "scene Level09")]
    [InlineData(8, 4, LevelPanel.LevelStateEnum.Locked, "button LevelSelection/NeedChameleonsAlert/AlertButton")]
    [InlineData(7, 21, LevelPanel.LevelStateEnum.Locked, "button LevelSelection/NeedChameleonsAlert/AlertButton")]
    [InlineData(9, 5, LevelPanel.LevelStateEnum.Finished, "scene Level09")]
    public void LevelStateFollowsFinishedLevelsAndChameleons(int finished, int objectives, LevelPanel.LevelStateEnum state, string seen)
    {
        var g = Open(8, () =>
        {
            for (int i = 0, left = objectives; i < finished; left -= 3, i++) Save(i, Done(20, System.Math.Clamp(left, 0, 3)));
        });
        Assert.Equal(state, Engine.Components<LevelPanel>().ElementAt(8).LevelState);
        g.Do("click LevelButton 9", "wait 1");
        Assert.Contains(seen, g.Log.Concat(g.Show()));
    }
}
