// The level scenes: play, pause, tutorials, game sounds, effects and decorations, then the rules
// they rest on: the wrong-colour grace and the late switch boost, jumps since grounded, and what
// objectives open (the skate, the locked platform).
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using O = LevelDynamicData.ObjectiveEnum;

public class LevelTests
{
	// Level01 by taps: close the objectives screen, then jump the three gaps (held over the second,
	// where a gate turns the player red; the locked platform after the third wants blue).
	static readonly string[] ToLockedPlatform = { "wait 2", "click CloseButton", "wait 3", "tap right", "wait 3.1", "hold right 0.5", "wait 2.3", "tap right" };
	static string[] Then(params string[] more) => ToLockedPlatform.Concat(more).ToArray();
	static LevelDynamicData Saved => PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(0, 0);
	static string Line(Game g, string start) => g.Show().First(l => l.StartsWith(start));
	static float Elapsed(Game g) => float.Parse(Line(g, "game ").Split(' ')[2].Substring(5), CultureInfo.InvariantCulture);
	static T Find<T>(string name) => Engine.Components<T>().First(c => (c as Component).name == name);
	static Vector3 Pos(string name) => Find<Transform>(name).position;

	[Fact]
	public void Level01ByTapsDiesOnTheWrongColourKeepsProgressThenFinishes()
	{
		var g = new Game("Level01");
		var log = g.Do(Then("wait 3"));
		Assert.Contains("sound death 0.50", log);
		Assert.Equal("scene Level01", log.Last(l => l.StartsWith("scene")));
		Assert.Contains("player x=0.", Line(g, "player"));
		Assert.InRange(Saved.Progress, 0.6f, 0.7f);
		Assert.False(Saved.IsFinished);
		log = g.Do(Then("wait 0.6", "tap left", "wait 9"));
		Assert.Contains("scene LevelComplete", log);
		Assert.DoesNotContain(log, l => l.StartsWith("sound skate_pickup")); // the skate waits for an objective
		Assert.True(Saved.IsFinished && Saved.NumberOfCompletedObjectives == 0); // a tutorial has no objectives
		Assert.Equal(1f, Saved.Progress);
		Assert.InRange(Saved.Time, 10f, 20f);
		Assert.Empty(g.Errors);
	}

	[Fact]
	public void PauseStopsTimeShowsObjectivesAndContinuesRestartsOrGoesHome()
	{
		var g = new Game("Level05");
		g.Do("wait 1.5", "key Cancel");
		var paused = g.Show();
		Assert.Contains("text HUD/PauseMenu/Objective0/Detail: 2<size=30> / 5</size>", paused);
		Assert.Contains("text HUD/PauseMenu/Objective1/Detail: 0<size=30> / 3</size>", paused);
		string state = Line(g, "game"), at = Line(g, "player");
		Assert.StartsWith("game state=Paused", state);
		g.Do("wait 1", "key Cancel"); // time stopped; one Cancel does not continue
		Assert.Equal(state, Line(g, "game"));
		Assert.Equal(at, Line(g, "player"));
		Engine.Components<HUDTopBar>().Single().ElapsedTime = 0.996f; // the hundredths carry into the seconds
		Assert.StartsWith("game state=Paused time=01.00 ", Line(g, "game"));
		g.Do("key Cancel", "wait 0.5");
		Assert.StartsWith("game state=Playing time=02.0", Line(g, "game"));
		g.Do("click PauseButton", "wait 0.5", "click ContinueButton", "wait 0.5");
		Assert.StartsWith("game state=Playing time=02.5", Line(g, "game"));
		Assert.Contains("scene Level05", g.Do("click PauseButton", "click RestartButton", "wait 1"));
		Assert.StartsWith("game state=Playing time=00.", Line(g, "game"));
		Assert.Contains("scene LevelSelection", g.Do("click PauseButton", "click HomeButton", "wait 1"));
		Assert.Empty(g.Errors);
	}

	[Fact]
	public void TutorialScreenWaitsForItsCloseButtonAndARegionSlowsTimeWithItsHint()
	{
		var g = new Game("Level01");
		g.Do("wait 1");
		var shown = g.Show();
		Assert.Contains("text HUD/TutorialScreens/ObjectivesScreen/UI/Title: Objectives", shown);
		Assert.Contains("button HUD/TutorialScreens/ObjectivesScreen/UI/CloseButton", shown);
		g.Do("wait 1");
		Assert.Equal(shown.Last(), Line(g, "game state=Paused"));
		// A pause while the region eases time down gives back the region's time scale; a tutorial's pause
		// menu shows no objectives.
		g.Do("click CloseButton", "wait 1.95", "click PauseButton");
		Assert.DoesNotContain(g.Show(), l => l.Contains("PauseMenu/Objective"));
		g.Do("click ContinueButton", "wait 0.75");
		Assert.Contains("text HUD/TutorialHUD/Hint/Text: Tap the <color=#D49911>right</color> side to jump", g.Show());
		float before = Elapsed(g);
		g.Do("wait 1");
		Assert.InRange(Elapsed(g) - before, 0.25f, 0.4f);
		g.Do("tap right", "wait 2.6"); // on to the second gap
		Assert.Contains("text HUD/TutorialHUD/Hint/Text: <color=#D49911>Hold</color> to jump higher", g.Show());
		before = Elapsed(g);
		g.Do("wait 0.5");
		Assert.InRange(Elapsed(g) - before, 0.1f, 0.25f);
		Assert.Empty(g.Errors);
	}

	[Fact]
	public void GameSoundsPlayOnCoinsJumpsLandingsAndDeath()
	{
		var g = new Game("Level05");
		var log = g.Do("wait 2", "tap right", "wait 3");
		Assert.Contains("sound coin 1.00", log);
		Assert.Contains("sound jump 0.40", log);
		Assert.Contains(log, l => l.StartsWith("sound landing"));
		Assert.Contains("sound death 0.50", log);
		Assert.Empty(g.Errors);
	}

	[Fact]
	public void PlayerAndCameraEffectsRunWhileJumping()
	{
		var g = new Game("Level05");
		g.Do("wait 2.5", "tap right", "wait 0.3");
		foreach (var ps in new[] { "JumpPS", "Jump0PS", "GroundMovementPS", "FlyingPS", "SkateGroundPS" })
			Assert.True(Find<ParticleSystem>(ps).particleCount > 0, ps);
		Assert.Contains(Find<MeshFilter>("HMTrailMeshRenderer").mesh.triangles, i => i != 0);
		var trail = Engine.Components<HMTrail>().Single();
		g.Do("key Cancel"); // paused, the player stays still: a re-enabled trail starts empty
		trail.enabled = false;
		trail.enabled = true;
		g.Do("wait 0.1");
		Assert.DoesNotContain(Find<MeshFilter>("HMTrailMeshRenderer").mesh.triangles, i => i != 0);
		g.Do("key Cancel", "key Cancel");
		Assert.Equal(0f, Find<Animator>("Character").GetLayerWeight(1)); // no run layer in the air
		var chameleon = Find<CharacterColors>("Character")._chameleonMaterial.color;
		Assert.True(chameleon.b > chameleon.r);
		float x = Pos("Player").x;
		Assert.InRange(Pos("CameraRig").x, x - 1f, x);
		Assert.NotEqual(0f, Find<Transform>("CameraPod").localEulerAngles.x);
		Assert.InRange(Pos("Shadow").y, 1.6f, 2.6f);
		Assert.Equal(10f, Shader.GetGlobalFloat("_FocusOffset"));
		Assert.NotNull(Find<LastCamera>("LastCamera")._sourceRenderTexture);
		Assert.Equal(10f, Shader.GetGlobalFloat("_FogStart"));
		g.Do("wait 1"); // a landing, then into the gap: the death shakes the camera
		Assert.True(Find<ParticleSystem>("GroundHitPS").particleCount > 0);
		Assert.NotEqual(Vector3.zero, Find<Transform>("MainCamera").localPosition);
		Assert.Empty(g.Errors);
	}

	[Fact]
	public void DecorationsMoveShowSpringAndTile()
	{
		var g = new Game("Level05");
		g.Do("wait 3");
		Assert.NotEqual(new Vector3(6f, 4f, 2f), Pos("SinMove"));
		Assert.NotEqual(new Vector3(10f, 5f, 2f), Pos("MoveInCircle"));
		Assert.True(Pos("MoveInDirection").x < 19.2f);
		Assert.InRange(Find<Transform>("RotateBySpeed").eulerAngles.z, 2.9f, 3.1f); // 0.5 of the -1..1 speeds: 3 of the -6..6 degrees
		Assert.Equal(3.5f, Pos("RMSMove").y, 3);
		Assert.True(Find<Transform>("Sparkle").gameObject.activeSelf);
		Assert.True(Find<ParticleSystem>("Dust").emission.enabled);
		var spring = Engine.Components<SpringVisual>().Single()._ringsTransforms;
		Assert.Equal(Vector3.Lerp(spring[0].position, spring[2].position, 0.5f), spring[1].position);
		var ring = spring[0].position;
		g.Do("wait 1");
		Assert.NotEqual(ring, spring[0].position); // the weight bobs as the player runs
		var tiles = Find<Transform>("EndlessTiles");
		Assert.True(tiles.childCount > 5);
		Assert.True(Enumerable.Range(0, tiles.childCount).Max(i => tiles.GetChild(i).position.x) > Pos("Player").x + 15f);
		Assert.Empty(g.Errors);
	}

	[Theory]
	[InlineData("0.6", "Blue state=Playing", false)] // switched early in the air
	[InlineData("1.4", "Blue state=Playing", true)]  // just before the landing: a boost and its indicator
	[InlineData("1.7", "Blue state=Playing", true)]  // on the wrong colour, within the grace: a full boost
	[InlineData("1.8", "Red state=Dead", false)]     // after the grace
	public void WrongColourLandingLeavesAGraceToSwitchAndALateSwitchBoosts(string wait, string player, bool boost)
	{
		var g = new Game("Level01");
		var log = g.Do(Then("wait " + wait, "tap left", "wait 0.4"));
		Assert.Contains(" color=" + player + " ", Line(g, "player"));
		Assert.Equal(boost, log.Any(l => l.StartsWith("sound late_switch")));
		Assert.Equal(boost, g.Show().Any(l => l.StartsWith("text HUD/BonusIndicators/") && l.EndsWith(": <color=#FFFFFF>Late</color> <color=#000000>switch</color>")));
		Assert.Empty(g.Errors);
	}

	[Fact]
	public void OneJumpIsLeftInTheAirAndAFirstJustAfterTheEdge()
	{
		var g = new Game("Level05");
		var log = g.Do("wait 1", "tap right", "wait 0.2", "tap right", "wait 0.1", "tap right", "wait 1.9", "tap right", "wait 1");
		Assert.Equal(new[] { "jump", "double_jump", "jump_from_nowhere" },
			log.Where(l => l.Contains("jump")).Select(l => l.Split(' ')[1]));
		Assert.EndsWith("ground=BlueGround", Line(g, "player")); // over the first gap
		Assert.Empty(g.Errors);
	}

	[Fact]
	public void ObjectivesOpenTheSkateForItsTimeAndTheLockedPlatform()
	{
		var g = new Game("Level05");
		PersistentSingleton<GameDataManager>.Instance.SetLevelDynamicDataForCurrentPlayer(0, 4, new LevelDynamicData(true, 1f, true, true, false, 15f));
		g.Quit();
		g = new Game("Level05", g.Data);
		var log = g.Do("wait 3", "tap right", "wait 1.9", "tap right", "wait 1.4");
		Assert.Contains("sound skate_pickup 0.80", log);
		var slider = Line(g, "slider HUD/SkateIndicator/Bar/Slider");
		Assert.InRange(float.Parse(slider.Split(' ')[2], CultureInfo.InvariantCulture), 0.7f, 0.95f);
		g.Do("tap right", "wait 1.5");
		Assert.Contains("ground=RedGround", Line(g, "player")); // the locked platform is red, as the player
		g.Do("wait 2.5");
		Assert.DoesNotContain(g.Show(), l => l.StartsWith("slider"));
		Assert.Contains("scene LevelComplete", g.Do("wait 5"));
		Assert.True(PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(0, 4).Objective(O.NoColorSwitch));
		Assert.Empty(g.Errors);
	}
}
