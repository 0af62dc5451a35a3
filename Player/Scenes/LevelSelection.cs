// LevelSelection: the scroll view of level panels (made from a prefab), the chameleon count, the
// alerts and the menu buttons.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using B = Build;

public static partial class Scenes
{
    /// <summary>
    /// Builds the level selection screen, with a LevelSelectionManager on the root object. The
    /// manager receives the scroll container, a level panel template, the chameleon count
    /// controller and three alerts, and it handles the back, page and Game Center buttons.
    /// </summary>
    static void BuildLevelSelection()
    {
        B.Go("Camera").Add<Camera>().orthographic = true;
        var eventSystem = B.Go("EventSystem");
        eventSystem.Add<EventSystem>();
        B.Go("LevelSelectionSetup").Add<LevelSelectionSetup>();

        var root = B.Go("LevelSelection");
        var manager = root.Add<LevelSelectionManager>();
        var view = B.Go("ScrollView", root, typeof(RectTransform));
        ((RectTransform)view.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        var scrollRect = view.Add<ScrollRect>();
        // This Container RectTransform is both the ScrollRect's content and, below, the manager's
        // _container.
        scrollRect.content = (RectTransform)B.Go("Container", view, typeof(RectTransform)).transform;
        var scrollController = view.Add<ScrollController>();
        scrollController._scrollRect = scrollRect;

        var count = B.Go("ChameleonCount", root);
        var countController = count.Add<ChameleonCountController>()
            .Set("_animator", count.Anim()).Set("_countText", B.Text("CountText", count));
        // The count button sends ButtonPressed to the count controller rather than to the manager.
        B.Button("ChameleonCountButton", count, countController, "ButtonPressed");

        // The three alerts come from LevelSelectionParts.Alert, each built inactive with its own
        // text key.
        manager.Set("_container", scrollRect.content).Set("_levelPanelPrefab", LevelSelectionParts.LevelPanelPrefab())
            .Set("_animator", root.Anim()).Set("_eventSystem", eventSystem)
            .Set("_scrollController", scrollController).Set("_scrollPagination", view.Add<ScrollPagination>())
            .Set("_chameleonCountController", countController)
            .Set("_chameleonsCountAlert", LevelSelectionParts.Alert("ChameleonCountAlert", root, "AlertChameleonCount"))
            .Set("_needChameleonsToUnlockAlert", LevelSelectionParts.Alert("NeedChameleonsAlert", root, "AlertNeedChameleons"))
            .Set("_simpleUnlockAlert", LevelSelectionParts.Alert("LockedAlert", root, "AlertLevelLocked"));
        // All four buttons pass the manager as their handler.
        foreach (var name in new[] { "BackButton", "LeftButton", "RightButton", "GameCenterButton" })
            B.Button(name, root, manager);

        MenuMusic();

        B.Activate();
        EventSystem.current.SetSelectedGameObject(root);
    }

    static class LevelSelectionParts
    {
        // The prefab is a template: an active object under a holder that stays inactive, so it never wakes
        // and its copies come out active.
        internal static GameObject LevelPanelPrefab()
        {
            var holder = new GameObject("Prefabs");
            holder.SetActive(false);
            var go = B.Go("LevelPanel", holder, typeof(RectTransform));
            var panel = go.Add<LevelPanel>();
            go.Add<LevelPanelAnimationSoundController>();
            // Each state has a sound event, then a TransitionDidFinish event later in the clip.
            // For example, Unlock plays UnlockLockSound at 0.2 and finishes at 0.5.
            var animator = go.Anim(("Unlock", null, "UnlockLockSound", 0.2f), ("Unlock", null, "TransitionDidFinish", 0.5f),
                ("FinishTutorial", null, "Woosh0Sound", 0.1f), ("FinishTutorial", null, "TransitionDidFinish", 0.4f),
                ("FinishLevel", null, "RevealObjectivesSound", 0.2f), ("FinishLevel", null, "TransitionDidFinish", 0.6f));
            // The loop adds states Objective0Pop to Objective2Pop with sounds Objective0Sound to
            // Objective2Sound, each finishing at 0.3. Only the animator from the first Anim call
            // is kept, as _levelStateAnimator.
            for (int i = 0; i < 3; i++)
                go.Anim(("Objective" + i + "Pop", null, "Objective" + i + "Sound", 0.1f), ("Objective" + i + "Pop", null, "TransitionDidFinish", 0.3f));

            var background = B.Go("Background", go);
            // The level button sits on Background and sends MainButtonPressed to the panel.
            var levelButton = B.Button("LevelButton", background, panel, "MainButtonPressed");
            var content = B.Go("Content", go);
            var tutorial = Label("Tutorial", content, "LevelSelectionTutorial").gameObject;
            var chameleonLock = B.Go("ChameleonLock", content);
            var medalGo = B.Go("Medal", content);
            // The medal sprites follow the same bronze, silver, gold order as LevelCompleteMedal.
            var medal = medalGo.Add<Medal>().Set("_medalImage", B.Image("Image", medalGo))
                .Set("_sprites", new[] { MedalSprite("MedalBronze"), MedalSprite("MedalSilver"), MedalSprite("MedalGold") });
            // Shown once the panel has loaded its board.
            var leaderboardPanel = B.Go("Leaderboard", content);
            // The leaderboard object is tied to the ShowLeaderboard state of the panel's animator.
            PanelAnimation.Follow(leaderboardPanel, animator, "ShowLeaderboard");
            var leaderboard = B.Go("Scores", leaderboardPanel);
            var friends = B.Button("FriendsButton", leaderboard, panel);
            var everyone = B.Button("EveryoneButton", leaderboard, panel);
            // LeaderboardButton is not stored in any field; it reaches the panel only as its click
            // handler.
            B.Button("LeaderboardButton", leaderboard, panel);

            // _contentObjects is a one-element array holding Content. The leaderboard's
            // CanvasGroup sits on Scores, not on the Leaderboard parent.
            panel.Set("_levelStateAnimator", animator).Set("_timeText", B.Text("TimeText", content))
                .Set("_levelNameText", B.Text("LevelNameText", content)).Set("_levelNumberText", B.Text("LevelNumberText", content))
                .Set("_tutorialIndicator", tutorial)
                .Set("_leaderboardNamesText", B.Text("NamesText", leaderboard)).Set("_leaderboardTimesText", B.Text("TimesText", leaderboard))
                .Set("_chameleonLock", chameleonLock).Set("_lockHole", B.Image("LockHole", content).gameObject)
                .Set("_chameleonLockText", B.Text("CountText", chameleonLock))
                .Set("_friendsButton", friends).Set("_everyoneButton", everyone)
                .Set("_leaderboardCanvasGroup", leaderboard.Add<CanvasGroup>())
                .Set("_progressCircleImage", B.Image("Progress", content)).Set("_button", levelButton)
                .Set("_medal", medal).Set("_contentObjects", new[] { content })
                .Set("_backgroundCanvasGroup", background.Add<CanvasGroup>());
            // What is returned is the template under the inactive holder, not an object at the
            // scene root.
            return go;
        }

        // An alert that shows and hides through its animator's clip events; hidden until shown.
        internal static SimpleAlertController Alert(string name, GameObject parent, string key)
        {
            var go = B.Go(name, parent);
            // Both events fire at 0.3 on Show, one passing true and the other false.
            var animator = go.Anim(("Show", true, "ShowAlerAnimationFinished", 0.3f), ("Show", false, "HideAlertAnimationFinished", 0.3f));
            Label("Text", go, key);
            var button = B.Go("AlertButton", go).Add<Button>();
            Label("Label", button.gameObject, "AlertOk");
            var alert = go.Add<SimpleAlertController>().Set("_animator", animator).Set("_button", button);
            // The object is deactivated only after its children and controller have been added.
            go.SetActive(false);
            return alert;
        }

        /// <summary>
        /// A sprite made in code that carries only a name.
        /// </summary>
        static Sprite MedalSprite(string name) => new Sprite { name = name };
    }
}
