// The intro, the menus and their sounds, the hint menu, the demo menus and
// the debug scenes; then the faults found in the rules these screens rest on.
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    static GameDataManager Data => PersistentSingleton<GameDataManager>.Instance;
    /// <summary>
    /// Reads the volume set on the music manager's AudioSource, so the asserts check what is
    /// actually heard rather than the stored slider value.
    /// </summary>
    static float MusicHeard => PersistentSingleton<MusicManager>.Instance.GetComponent<AudioSource>().volume;
    /// <summary>
    /// Reads a bool parameter from the Animator on the object named Main; the settings screen shows
    /// its dialogues and credits through these flags.
    /// </summary>
    static bool Shown(string flag) => GameObject.Find("Main").GetComponent<Animator>().GetBool(flag);
    /// <summary>
    /// Builds a finished level with full progress and time 30 that has its first objectives done,
    /// in the constructor's order of coins, crystals and no colour switch. For example, Done(1)
    /// sets only coins and Done(3) sets all three.
    /// </summary>
    static LevelDynamicData Done(int objectives) => new LevelDynamicData(true, 1, objectives > 0, objectives > 1, objectives > 2, 30);

    [Fact]
    public void IntroOpensTheTutorialFirstAndTheMainMenuLater()
    {
        var g = new Game("Intro");
        // On a fresh start, the intro leads into the tutorial after about two seconds.
        Assert.Contains("scene Level01", g.Do("wait 2.1"));
        g.Quit();
        // This start reuses the data kept when the first game quit, and now the same intro leads
        // to the main menu.
        var later = new Game("Intro", g.Data);
        Assert.Contains("scene MainMenu", later.Do("wait 2.1"));
        Assert.Empty(later.Errors);
    }

    [Fact]
    public void MainMenuStartsAtTheLastLevelOpensSettingsShowsAchievementsAndQuits()
    {
        var g = new Game("MainMenu");
        g.Do("wait 0.1");
        Assert.Contains("button MainMenu/GameCenterButton", g.Show()); // signed in on the way in
        Assert.Contains(g.Do("click GameCenterButton"), l => l.StartsWith("service PlayGameServices.showAchievements"));
        PlayGameServices.signOut(); // the service's events reach the menu
        Assert.Contains("button MainMenu/GameCenterButton disabled", g.Show());
        // Signing back in enables the button again, with no click in the menu.
        PlayGameServices.authenticate();
        Assert.Contains("button MainMenu/GameCenterButton", g.Show());
        g.Do("click EveryplayButton");
        Assert.Contains("button MainMenu/EveryplayMenu/CloseButton", g.Show());
        g.Do("click CloseButton");
        Assert.DoesNotContain("button MainMenu/EveryplayMenu/CloseButton", g.Show());
        Assert.Contains("scene Settings", g.Do("click SettingsButton", "wait 0.5"));
        Assert.Contains("scene MainMenu", g.Do("click BackButton", "wait 0.5"));
        // Level index 6 in world 0 becomes the last one played; the level selection then opens
        // with that index as its page.
        Data.SetLastPlayedLevelForCurrentPlayer(0, 6);
        Assert.Contains("scene LevelSelection", g.Do("click StartButton", "wait 1"));
        Assert.Equal(6, Engine.Components<ScrollPagination>().Single().CurrentPage);
        Assert.Empty(g.Errors);
        g.Quit();

        var later = new Game("MainMenu", g.Data);
        // After a restart on the kept data, submit acts as the start button and the last level is
        // still remembered.
        Assert.Contains("scene LevelSelection", later.Do("wait 0.1", "submit", "wait 1"));
        Assert.Equal(6, Engine.Components<ScrollPagination>().Single().CurrentPage);
        // Cancel steps back from the level selection, and a second Cancel in the main menu asks
        // the host to quit.
        Assert.Contains("scene MainMenu", later.Do("key Cancel", "wait 0.5"));
        later.Do("key Cancel");
        Assert.True(later.Host.Quitting);
    }

    [Fact]
    public void SettingsKeepAndApplyVolumesTogglesResetCreditsHelpAndBack()
    {
        var g = new Game("MainMenu");
        g.Do("wait 1", "click SettingsButton", "wait 1");
        var show = g.Show();
        // These are the defaults on a fresh start.
        foreach (var line in new[] { "slider Main/MusicSlider 0.4", "slider Main/SoundSlider 1", "toggle Main/GooglePlayToggle on", "text Main/BatterySaverToggle/Label: Battery saver - Off" })
            Assert.Contains(line, show);
        var log = g.Do("slide MusicSlider 0.8", "slide SoundSlider 0.5", "toggle BatterySaverToggle on", "toggle GooglePlayToggle off", "click MoreGamesButton", "wait 0.5");
        // Assert.Subset takes the superset first, so this checks that all three lines appear
        // somewhere in the log.
        Assert.Subset(log.ToHashSet(), new[] { "service PlayGameServices.signOut", "service GarraTixClient.ShowMoreGames", "sound button_click 0.50" }.ToHashSet());
        // The menu track plays at 0.6 of the slider: 0.8 gives 0.48 here, and the default 0.4
        // gives 0.24 later.
        Assert.Equal(0.48f, MusicHeard, 3);
        Assert.Contains("text Main/BatterySaverToggle/Label: Battery saver - On", g.Show());

        // A finished level is saved first, so the reset dialogue has something to keep or clear.
        Data.SetLevelDynamicDataForCurrentPlayer(0, 0, Done(3));
        g.Do("click ResetProgressButton");
        Assert.True(Shown("ShowResetDialogue"));
        g.Do("click ResetNoButton");
        Assert.True(Data.LevelDynamicDataForCurrentPlayer(0, 0).IsFinished);
        g.Do("click ResetProgressButton", "click ResetYesButton");
        // Yes clears the level and closes the dialogue, whereas No left both as they were.
        Assert.False(Data.LevelDynamicDataForCurrentPlayer(0, 0).IsFinished || Shown("ShowResetDialogue"));

        g.Do("click CreditsButton", "wait 1");
        // The credits scroll down by themselves, so after a second the scroll position is below
        // the top (1).
        Assert.True(Shown("ShowCredits") && Engine.Components<UnityEngine.UI.ScrollRect>().Single().normalizedPosition.y < 1);
        // Show writes line breaks as a backslash and n, so the expected text doubles the
        // backslash.
        Assert.Contains(g.Show(), l => l.StartsWith("text Main/Credits/Content/CreditsText: Credits\\n\\n"));
        g.Do("click CreditsBackButton");
        Assert.False(Shown("ShowCredits"));
        Assert.Contains("scene Help", g.Do("click HelpButton", "wait 0.5"));
        // Going back from Help gives a transition sound, the scene change, then the new scene's
        // own start sound. Each sound is at 0.05 because the sound slider was halved, against the
        // 0.10 heard at full volume.
        Assert.Equal(new[] { "sound menu_move_transition 0.05", "scene Settings", "sound menu_move_transition 0.05" }, g.Do("click BackButton", "wait 0.5").Take(3));
        Assert.Contains("scene MainMenu", g.Do("key Cancel", "wait 0.5"));
        Assert.Contains("button MainMenu/GameCenterButton disabled", g.Show()); // Google Play stays off
        Assert.Empty(g.Errors);
        g.Quit();

        var later = new Game("Settings", g.Data);
        later.Do("wait 0.1");
        // A new start in Settings shows every value changed above, so each one was kept.
        Assert.Subset(later.Show().ToHashSet(), new[] { "slider Main/MusicSlider 0.8", "slider Main/SoundSlider 0.5", "toggle Main/BatterySaverToggle on", "toggle Main/GooglePlayToggle off" }.ToHashSet());
        Assert.Contains("scene MainMenu", later.Do("click BackButton", "wait 0.5"));
    }

    [Fact]
    public void HintMenuShowsEachHintOnceThenGoesOnToTheLevel()
    {
        var g = new Game("MainMenu");
        // Marks the level finished with the given objectives in both the real and the presented
        // data. It then opens the level selection on that level and clicks its button, which is
        // numbered one above the index.
        string[] Start(int level, int objectives)
        {
            Data.SetLevelDynamicDataForCurrentPlayer(0, level, Done(objectives));
            Data.SetPresentedLevelDynamicDataForCurrentPlayer(0, level, Done(objectives));
            LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.MoveUp, 0, level);
            SceneManager.LoadScene("LevelSelection");
            return g.Do("wait 1", "click LevelButton " + (level + 1), "wait 1");
        }
        string Scenes(string[] log) => string.Join(" ", log.Where(l => l.StartsWith("scene ")));
        Assert.Equal("scene LevelSelection scene Level01", Scenes(Start(0, 3))); // no hints in tutorials
        // With one objective done, the first visit to level index 4 stops at the hint menu before
        // the level.
        Assert.Equal("scene LevelSelection scene HintMenu", Scenes(Start(4, 1)));
        Assert.Equal(new[] { "text HintMenu/Title: Hint", "text HintMenu/SpeedUpPickupsHint: Pick up bolts and skates to run faster." },
            g.Show().Where(l => l.StartsWith("text HintMenu/") && !l.Contains("OkButton")));
        Assert.Equal("scene Level05", Scenes(g.Do("click OkButton", "wait 0.5")));
        // The same hint is not shown a second time, so the level opens at once.
        Assert.Equal("scene LevelSelection scene Level05", Scenes(Start(4, 1)));
        // With all three objectives done, the same level shows the late-switch hint once and then
        // stops showing it.
        Assert.Equal("scene LevelSelection scene HintMenu", Scenes(Start(4, 3)));
        Assert.Contains("text HintMenu/LateColorSwitchHint: Switch colour at the last moment before landing to get a speed boost.", g.Show());
        Assert.Equal("scene Level05", Scenes(g.Do("click OkButton", "wait 0.5")));
        Assert.Equal("scene LevelSelection scene Level05", Scenes(Start(4, 3)));
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void MenuMusicPlaysOnAcrossMenusFadesToTheLevelAndButtonsSound()
    {
        var g = new Game("MainMenu");
        var log = g.Do("wait 1", "click SettingsButton", "wait 1", "click HelpButton", "wait 1", "click BackButton", "wait 1", "click BackButton", "wait 1");
        // The menu track starts only once, at volume 0 and rising from there, and it is not
        // restarted by Settings or Help.
        Assert.Equal(new[] { "sound menu_music 0.00" }, log.Where(l => l.StartsWith("sound menu_music")));
        // The count is 9: four clicks (Settings, Help, Back, Back) plus five scene starts
        // (MainMenu, Settings, Help, Settings, MainMenu).
        Assert.Equal(9, log.Count(l => l == "sound menu_move_transition 0.10")); // each click and each scene's start
        Assert.Equal(0.24f, MusicHeard, 3);
        log = g.Do("click StartButton", "wait 1", "click LevelButton 1", "wait 1");
        Assert.DoesNotContain(log, l => l.StartsWith("sound menu_music")); // the same track in the level selection
        Assert.Contains("sound level_music 0.00", log);
        // The level track also starts at 0 and reaches 0.32 within a second, which is 0.8 of the
        // default 0.4.
        Assert.Equal(0.32f, MusicHeard, 3);
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void DemoStartsTrainingAndCompetitionShowsTheBestAndReturns()
    {
        var g = new Game("Demo");
        g.Do("wait 0.1", "key MusicVolumeUp");
        // One press raises the music volume from its default 0.4 to 0.45.
        Assert.Equal(0.45f, LocalSettings.MusicVolume, 3);
        Assert.DoesNotContain(g.Show(), l => l.Contains("PrevBestTimeText"));
        Assert.Contains("scene HintMenu", g.Do("click CompetitionButton", "wait 0.5")); // level 8, all objectives done
        // A best time is stored for level index 7, the level the competition opens, to be shown
        // once the demo returns.
        Data.SetLevelDynamicDataForCurrentPlayer(0, 7, new LevelDynamicData(true, 1, true, true, true, 42.5f));
        // With no input, the demo returns to its own scene after about 41 seconds. The best time
        // is then shown with three decimals.
        Assert.Contains("scene Demo", g.Do("wait 41")); // idle
        const string best = "text DemoMenu/PrevBestTimeText: Previous Game \"Mind The Gap\" Level Best Time:\\n42.500";
        Assert.Contains(best, g.Show());
        Assert.Contains("scene Level01", g.Do("click TrainingButton", "wait 0.5"));
        // Select and Pause together leave training and return to the demo.
        Assert.Contains("scene Demo", g.Do("key Select+Pause", "wait 0.1"));
        Assert.Contains(best, g.Show()); // kept after training reset the progress

        var mobile = new Game("MobileDemo");
        Assert.Contains("scene HintMenu", mobile.Do("wait 0.1", "click CompetitionButton", "wait 0.5"));
        // On the mobile demo, four fingers held for 2.1 seconds lead back to its own scene.
        Assert.Contains("scene MobileDemo", mobile.Do("fingers 4 2.1"));
        Assert.Empty(mobile.Errors);
    }

    [Fact]
    public void DebugScenesFrameTheIconAndShakeTheCamera()
    {
        var g = new Game("IconCreator");
        g.Do("wait 0.2");
        var camera = Camera.main.transform;
        Assert.True((camera.position - new Vector3(0, 0, -0.3f)).magnitude < 1e-4f && camera.forward.z > 0.9999f); // orbits, faces the target
        // The icon scene runs at half speed until its time buttons change that.
        Assert.Equal(0.5f, Time.timeScale);
        string Seen() => g.Show().Single(l => l.StartsWith("camera "));
        g.Do("point 124 80 0.5"); // the Distance slider, near its right end
        Assert.EndsWith(" z=-0.79 timeScale=0.50", Seen());
        float time = Time.time;
        // Holding the step-forward button advances time by 0.04 to 0.08 seconds while leaving the
        // time scale at 0.
        g.Do("point 100 220 1"); // Time step forward, held
        Assert.InRange(Time.time - time, 0.04f, 0.08f);
        Assert.EndsWith(" timeScale=0.00", Seen());
        g.Do("point 100 255 0.1"); // Play
        Assert.EndsWith(" timeScale=0.50", Seen());
        Assert.Empty(g.Errors);

        var s = new Game("ShakeTest");
        var log = s.Do("wait 0.1", "tap right", "wait 0.1");
        // A tap moves the camera off its rest position.
        Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);
        log = log.Concat(s.Do("wait 0.3")).ToArray();
        Assert.InRange(log.Count(l => l.StartsWith("log (")), 10, 13); // the shake logs each frame for 0.2 s
        // Once the shake ends, the camera is back at exactly zero.
        Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
        Assert.Empty(s.Errors);
    }

    // The screen-recording toggle shows the kept setting.
    [Fact]
    public void SettingsShowTheKeptScreenRecordingSetting()
    {
        var g = new Game("Settings");
        g.Do("wait 0.1", "toggle ScreenRecordingToggle on");
        g.Quit();
        var later = new Game("Settings", g.Data);
        later.Do("wait 0.1");
        // The toggle state set before quitting is shown again on the next start.
        Assert.Contains("toggle Main/ScreenRecordingToggle on", later.Show());
    }
}
