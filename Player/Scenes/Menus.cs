// The menu scenes: Intro, MainMenu, Settings, Help, HintMenu, Demo, MobileDemo, and the debug scenes
// IconCreator and ShakeTest.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Make = Build;

public static partial class Scenes
{
    /// <summary>The menu track: one asset, so MusicStarter sees it already playing in the next menu scene.</summary>
    internal static readonly AudioClip MenuMusicClip = Make.Clip("menu_music");

    /// <summary>
    /// Makes a localized label and returns its GameObject; the object is named Text unless a name
    /// is given.
    /// </summary>
    static GameObject MenuLabel(GameObject parent, string key, string name = "Text") => Label(name, parent, key).gameObject;

    /// <summary>
    /// Every menu scene that calls this adds its own MusicStarter, all sharing the same
    /// MenuMusicClip at volume 0.6.
    /// </summary>
    static void MenuMusic() => Make.Go("Music").Add<MusicStarter>().Set("_musicAudioClips", new[] { MenuMusicClip })
        .Set("_volume", 0.6f).Set("_startOnlyIfNotAlreadyPlaying", true);

    static Button MenuButton(string name, GameObject parent, object handler, string key)
    {
        var button = Make.Button(name, parent, handler);
        // A null key leaves the button without a label, as with EveryplayButton and FaceCamButton.
        if (key != null) MenuLabel(button.gameObject, key);
        return button;
    }

    static void BuildIntro() => Make.Go("Intro").Add<IntroController>();

    static void BuildMainMenu()
    {
        Make.Go("EventSystem").Add<EventSystem>();
        var menu = Make.Go("MainMenu");
        var manager = menu.Add<MainMenuManager>();
        MenuButton("StartButton", menu, manager, "MainMenuPlay");
        MenuButton("SettingsButton", menu, manager, "MainMenuSettings");
        // Declared outside the chain so that the assignment inside Set keeps the button for the
        // extra listener added below.
        Button everyplayButton;
        manager.Set("_animator", menu.Anim())
            .Set("_gameCenterButton", MenuButton("GameCenterButton", menu, manager, "MainMenuAchievements"))
            .Set("_everyplayButton", everyplayButton = MenuButton("EveryplayButton", menu, manager, null));

        var character = Make.Go("Character", menu);
        var color = character.Add<PlayerColor>();
        color._redGroundTag = kRed; // the level's tags
        color._blueGroundTag = kBlue;
        color._neutralGroundTag = kNeutral;
        character.Add<MainMenuCharacterController>()._playerColor = color;

        var everyplay = Make.Go("EveryplayMenu", menu);
        var everyplayMenu = everyplay.Add<EveryplayMenuController>().Set("_animator", everyplay.Anim());
        // GetComponent returns the Animator that Anim added just above, so the panel follows its
        // own Show state.
        PanelAnimation.Follow(everyplay, everyplay.GetComponent<Animator>(), "Show");
        Make.Button("CloseButton", everyplay, everyplayMenu);
        everyplayButton.onClick.AddListener(everyplayMenu.ShowMenu); // the button's click list holds both

        MenuMusic();
        Make.Activate();
        EventSystem.current.SetSelectedGameObject(menu);
    }

    /// <summary>
    /// This builder adds no music starter and does not call Activate itself; Scenes.Build activates
    /// after it returns.
    /// </summary>
    static void BuildSettings()
    {
        Make.Go("EventSystem").Add<EventSystem>();
        var main = Make.Go("Main");
        var manager = main.Add<SettingsMenuManager>().Set("_animator", main.Anim());
        MenuLabel(main, "SettingsTitle", "Title");
        MenuButton("BackButton", main, manager, "SettingsBack");
        MenuButton("ResetProgressButton", main, manager, "SettingsResetProgress");
        MenuButton("CreditsButton", main, manager, "SettingsCredits");
        MenuButton("HelpButton", main, manager, "SettingsHelp");
        MenuButton("MoreGamesButton", main, manager, "SettingsMoreGames");
        // FaceCamButton has no text label; its checkmark image starts disabled.
        var faceCam = MenuButton("FaceCamButton", main, manager, null);
        var checkmark = Make.Image("Checkmark", faceCam.gameObject);
        checkmark.enabled = false;
        manager.Set("_faceCamButton", faceCam).Set("_faceCamCheckmarkImage", checkmark);

        var music = Make.Go("MusicSlider", main);
        music.Add<MusicVolumeSliderController>().Set("_slider", music.Add<Slider>());
        MenuLabel(music, "SettingsMusic", "Label");
        var sound = Make.Go("SoundSlider", main);
        sound.Add<SoundVolumeSliderController>().Set("_slider", sound.Add<Slider>());
        MenuLabel(sound, "SettingsSound", "Label");

        var battery = Make.Go("BatterySaverToggle", main);
        battery.Add<BatterySaverToggleController>().Set("_toggle", battery.Add<Toggle>()).Set("_text", Make.Text("Label", battery));
        var googlePlay = Make.Go("GooglePlayToggle", main);
        googlePlay.Add<GooglePlayToggle>().Set("_toggle", googlePlay.Add<Toggle>());
        MenuLabel(googlePlay, "SettingsGooglePlay", "Label");
        var recording = Make.Go("ScreenRecordingToggle", main).Add<Toggle>();
        // The toggle's new value is dropped, and the manager method takes no arguments.
        recording.onValueChanged.AddListener(_ => manager.ScreenRecordingToggleValueHasChanged());
        MenuLabel(recording.gameObject, "SettingsScreenRecording", "Label");
        manager.Set("_screenRecordingToggle", recording);

        var dialogue = Make.Go("ResetDialogue", main);
        // The reset dialogue and the credits follow states of the Main object's animator.
        PanelAnimation.Follow(dialogue, main.GetComponent<Animator>(), "ShowResetDialogue");
        MenuLabel(dialogue, "SettingsResetProgressQuestion", "Question");
        // Each iteration has its own reset variable, so the Yes button's lambda passes true and
        // the No button's passes false.
        foreach (var (name, reset, key) in new[] { ("ResetYesButton", true, "SettingsYes"), ("ResetNoButton", false, "SettingsNo") })
        {
            var button = Make.Go(name, dialogue).Add<Button>();
            button.onClick.AddListener(() => manager.ResetDialogueButtonPressed(reset));
            MenuLabel(button.gameObject, key);
        }

        var credits = Make.Go("Credits", main, typeof(RectTransform));
        var content = Make.Go("Content", credits, typeof(RectTransform));
        PanelAnimation.Follow(credits, main.GetComponent<Animator>(), "ShowCredits");
        ((RectTransform)content.transform).sizeDelta = new Vector2(100, 2000);
        credits.Add<CreditsController>().GetComponent<ScrollRect>().content = (RectTransform)content.transform;
        content.Add<CreditsText>().Set("_text", Make.Text("CreditsText", content));
        MenuButton("CreditsBackButton", credits, manager, "SettingsBack");
    }

    static void BuildHelp()
    {
        Make.Go("EventSystem").Add<EventSystem>();
        var help = Make.Go("Help");
        var manager = help.Add<HelpMenuManager>().Set("_animator", help.Anim());
        // Substring(4) drops the Help prefix from the object name, so HelpJump becomes Jump and
        // HelpTitle becomes Title.
        foreach (var key in new[] { "HelpTitle", "HelpJump", "HelpSwitch", "HelpGround", "HelpObjectives", "HelpChameleons" })
            MenuLabel(help, key, key.Substring(4));
        MenuButton("BackButton", help, manager, "SettingsBack");
    }

    static void BuildHintMenu()
    {
        Make.Go("EventSystem").Add<EventSystem>();
        var menu = Make.Go("HintMenu");
        var manager = menu.Add<HintMenuManager>();
        manager._animator = menu.Anim();
        // The two hint labels created next are stored on the manager and start inactive.
        MenuLabel(menu, "HintTitle", "Title");
        (manager._speedUpPickupsHint = MenuLabel(menu, "HintSpeedUpPickups", "SpeedUpPickupsHint")).SetActive(false);
        (manager._lateSolorSwitchHint = MenuLabel(menu, "HintLateColorSwitch", "LateColorSwitchHint")).SetActive(false);
        MenuButton("OkButton", menu, manager, "HintOk");
    }

    static void BuildDemo() => DemoMenu(DemoMenuManager.DemoTypeEnum.Desktop);

    static void BuildMobileDemo() => DemoMenu(DemoMenuManager.DemoTypeEnum.Mobile);

    /// <summary>
    /// Desktop and Mobile demos differ only in _demoType and in _hideCursor, which is true only for
    /// Desktop.
    /// </summary>
    static void DemoMenu(DemoMenuManager.DemoTypeEnum type)
    {
        Make.Go("EventSystem").Add<EventSystem>();
        var menu = Make.Go("DemoMenu");
        var manager = menu.Add<DemoMenuManager>().Set("_animator", menu.Anim()).Set("_demoType", type)
            .Set("_prevBestTimeText", Make.Text("PrevBestTimeText", menu)).Set("_hideCursor", type == DemoMenuManager.DemoTypeEnum.Desktop);
        MenuButton("TrainingButton", menu, manager, "DemoTraining");
        MenuButton("CompetitionButton", menu, manager, "DemoCompetition");
    }

    static void BuildIconCreator()
    {
        var target = Make.Go("Target");
        var camera = Make.Go("Camera").Add<Camera>();
        // The MainCamera tag lets Camera.main find this camera in ShowIconCreator.
        camera.gameObject.tag = "MainCamera";
        Make.Go("IconCreator").Add<IconCreator>().Set("_camera", camera).Set("_target", target.transform);
    }

    /// <summary>IconCreator's line for `show`: where its camera is, and the time scale.</summary>
    public static IEnumerable<string> ShowIconCreator()
    {
        // With no IconCreator in the scene, the sequence is empty.
        if (Object.FindObjectOfType<IconCreator>() == null)
            yield break;
        var p = Camera.main.transform.position;
        // Invariant formatting uses a dot as the decimal separator whatever the culture. A camera
        // at (1.5, -2, -10) with time scale 1 gives camera x=1.50 y=-2.00 z=-10.00 timeScale=1.00.
        yield return System.FormattableString.Invariant($"camera x={p.x:0.00} y={p.y:0.00} z={p.z:0.00} timeScale={Time.timeScale:0.00}");
    }

    static void BuildShakeTest()
    {
        Make.Go("Target").transform.position = new Vector3(0, 0, 5);
        // The camera is a child of CameraRig, and the Shaker is added to the camera itself.
        var camera = Make.Go("Camera", Make.Go("CameraRig")).Add<Camera>();
        camera.gameObject.tag = "MainCamera";
        Make.Go("ShakeTest").Add<ShakeTest>()._shaker = camera.gameObject.Add<Shaker>();
    }
}
