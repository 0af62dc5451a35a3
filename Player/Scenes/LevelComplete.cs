// LevelComplete: the result of the level just finished (time, medals, objective circles, leaderboard).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using B = Build;

public static partial class Scenes
{
	/// <summary>
	/// Builds the level-complete screen under one root object. That root holds the Animator, the
	/// three objective circles, the leaderboard, the medals, the texts and the sound players, and
	/// the LevelCompleteController receives them through its Set chain.
	/// </summary>
	static void BuildLevelComplete()
	{
		B.Go("LevelCompleteSetup").Add<LevelCompleteSetup>();
		var root = B.Go("LevelCompleteController");
		// Clip events stand in for the animation events that play the menu sounds.
		var animator = root.Add<Animator>();
		animator.AddClipEvent("StartNormal", null, "MoveTransitionSound", 0.1f);
		animator.AddClipEvent("StartSimple", null, "MoveTransitionSound", 0.1f);
		animator.AddClipEvent("ShowObjectives", true, "RevealObjectivesSound", 0.2f);
		animator.AddClipEvent("ShowButtons", null, "Woosh0Sound", 0.1f);
		animator.AddClipEvent("ShowLeaderboard", null, "Woosh1Sound", 0.1f);
		animator.AddClipEvent("MoveDown", null, "MoveTransitionSound", 0f);
		root.Add<LevelCompleteAnimationSoundController>();
		var controller = root.Add<LevelCompleteController>();
		// The stopper is given the same controller instance that the rest of this method wires up.
		root.Add<GameScreenRecordingStopper>().Set("_levelCompleteController", controller);

		var circles = new LevelCompleteCircle[3];
		string[] circleNames = { "CoinsCircle", "CrystalsCircle", "NoColorSwitchCircle" };
		// Index i pairs circleNames[i] with circles[i], so the controller's _levelCompleteCircles
		// holds coins, crystals and no-colour-switch in that order.
		for (int i = 0; i < 3; i++)
		{
			var circle = B.Go(circleNames[i], root);
			var text = B.Text("ProgressText", circle);
			// The circle's _progressText is this HUDFadeText, not the raw text, and the fader gets
			// its own CanvasGroup on the same object.
			var fade = text.gameObject.Add<HUDFadeText>();
			fade._text = text;
			fade._canvasGroup = text.gameObject.Add<CanvasGroup>();
			circles[i] = circle.Add<LevelCompleteCircle>().Set("_animator", circle.Add<Animator>()).Set("_progressText", fade);
			// Each circle is tied to the root animator's ShowObjectives state, the one whose clip
			// event plays RevealObjectivesSound.
			PanelAnimation.Follow(circle, animator, "ShowObjectives");
		}

		var leaderboard = B.Go("Leaderboard", root).Add<LevelCompleteLeaderboard>();
		PanelAnimation.Follow(leaderboard.gameObject, animator, "ShowLeaderboard");
		// Both leaderboard buttons pass the leaderboard component as their handler, not the
		// level-complete controller.
		leaderboard.Set("_leaderboardNamesText", B.Text("LeaderboardNamesText", leaderboard.gameObject))
			.Set("_leaderboardTimesText", B.Text("LeaderboardTimesText", leaderboard.gameObject))
			.Set("_friendsButton", B.Button("FriendsButton", leaderboard.gameObject, leaderboard))
			.Set("_everyoneButton", B.Button("EveryoneButton", leaderboard.gameObject, leaderboard));

		var thumbnail = B.Image("ReplayThumbnail", root);
		// The next-medal time text and medal are created under this object, and the controller
		// gets the object itself as _nextMedalGO.
		var nextMedal = B.Go("NextMedal", root);
		// Of the two sound players, only the finished jingle is built with autoStart true; the
		// fireworks player waits to be started.
		controller.Set("_animator", animator)
			.Set("_replayThumbnailImage", thumbnail.gameObject.Add<ReplayThumbnailImage>().Set("_image", thumbnail))
			.Set("_timeText", B.Text("TimeText", root))
			.Set("_differenceText", B.Text("DifferenceText", root))
			.Set("_levelNameText", B.Text("LevelNameText", root))
			.Set("_levelNumText", B.Text("LevelNumText", root))
			.Set("_levelCompleteCircles", circles)
			.Set("_fireworksPS", B.Go("Fireworks", root))
			.Set("_medal", LevelCompleteMedal("Medal", root))
			.Set("_yourBestTimeText", B.Text("YourBestTimeText", root))
			.Set("_yourBestTimeMedal", LevelCompleteMedal("YourBestTimeMedal", root))
			.Set("_nextMedalGO", nextMedal)
			.Set("_nextMedalTimeText", B.Text("NextMedalTimeText", nextMedal))
			.Set("_nextMedalMedal", LevelCompleteMedal("NextMedalMedal", nextMedal))
			.Set("_levelCompleteLeaderboard", leaderboard)
			.Set("_fireworksSoundPlayer", LevelCompleteSound("FireworksSound", root, "fireworks", 0.8f, false))
			.Set("_finishedJingleSoundPlayer", LevelCompleteSound("FinishedJingleSound", root, "level_complete_jingle", 0.7f, true));
		// These three buttons pass the controller as their handler.
		B.Button("RestartButton", root, controller);
		B.Button("ContinueButton", root, controller);
		B.Button("ReplayThumbnailButton", root, controller);

		B.Go("EventSystem").Add<EventSystem>();
		B.Activate();
		EventSystem.current.SetSelectedGameObject(root);
	}

	/// <summary>
	/// Builds a Medal on a new Image, with three name-only sprites in the order bronze, silver,
	/// gold.
	/// </summary>
	static Medal LevelCompleteMedal(string name, GameObject parent)
	{
		var image = B.Image(name, parent);
		return image.gameObject.Add<Medal>().Set("_medalImage", image)
			.Set("_sprites", new[] { new Sprite { name = "Bronze" }, new Sprite { name = "Silver" }, new Sprite { name = "Gold" } });
	}

	/// <summary>
	/// Makes an object with an AudioSource and a SingleLongSoundPlayer set from the clip key,
	/// volume and autoStart. For example, FinishedJingleSound gets level_complete_jingle at 0.7 and
	/// starts by itself.
	/// </summary>
	static SingleLongSoundPlayer LevelCompleteSound(string name, GameObject parent, string clip, float volume, bool autoStart)
	{
		var go = B.Go(name, parent);
		return go.Add<SingleLongSoundPlayer>().Set("_audioSource", go.Add<AudioSource>()).Set("_audioClip", B.Clip(clip))
			.Set("_volume", volume).Set("_autoStart", autoStart);
	}
}
