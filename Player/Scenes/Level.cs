// Level01..Level20: a short course made from the level number (coloured platforms, gaps, coins,
// crystals, a bolt and a skate pickup, an area, an auto-switch gate, a locked platform, the finish),
// the player with its effects and sounds, the camera, the managers, the HUD and the decorations.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using B = Build;

public static partial class Scenes
{
	/// <summary>
	/// Layer numbers shared by the objects below and the masks that look for them.
	/// </summary>
	const int kGround = 8, kPlayer = 9, kGate = 10, kArea = 11, kUnblurred = 12, kOverlay = 13;
	/// <summary>
	/// Platforms carry these tags, and PlayerColor is given the same strings to compare against.
	/// </summary>
	const string kRed = "RedGround", kBlue = "BlueGround", kNeutral = "NeutralGround";

	// One asset, so the track plays on when the level starts again.
	static readonly AudioClip LevelMusicClip = B.Clip("level_music");

	/// <summary>
	/// A one-bit mask: kGround 8 gives 256.
	/// </summary>
	static LayerMask Mask(int layer) => 1 << layer;
	static Material Mat(Color c) => new Material(Shader.Find("Standard")) { color = c };
	static ParticleSystem PS(string name, GameObject parent) => B.Go(name, parent).Add<ParticleSystem>();
	static AudioClip[] Clips(params string[] names) => System.Array.ConvertAll(names, B.Clip);
	/// <summary>
	/// With no parent the object is created at the root. The position is in world space.
	/// </summary>
	static GameObject At(string name, GameObject parent, float x, float y, float z = 0f)
	{
		var go = parent == null ? B.Go(name) : B.Go(name, parent);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}
	/// <summary>
	/// Sets the layer (0 unless given) and adds a 2D trigger box. It returns an existing T, or adds
	/// one; with T = BoxCollider2D it returns the box just added.
	/// </summary>
	static T Trigger<T>(GameObject go, Vector2 size, int layer = 0) where T : Component
	{
		go.layer = layer;
		var box = go.Add<BoxCollider2D>();
		box.size = size;
		box.isTrigger = true;
		return go.GetComponent<T>() ?? go.Add<T>();
	}
	/// <summary>
	/// A text whose content is localized by key.
	/// </summary>
	static Text Label(string name, GameObject parent, string key)
	{
		var text = B.Text(name, parent);
		text.gameObject.Add<LocalizedColorUIText>().Set("_key", key);
		return text;
	}

	/// <summary>
	/// The number is 1-based, while static data is looked up 0-based (number − 1). Only tutorial
	/// levels go past the end of the HUD.
	/// </summary>
	static void BuildLevel(int number)
	{
		bool tutorial = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(0, number - 1).IsTutorial;
		Material red = Mat(new Color(0.91f, 0.25f, 0.36f)), blue = Mat(new Color(0.2f, 0.56f, 0.92f)), neutral = Mat(new Color(0.6f, 0.6f, 0.6f)), black = Mat(Color.black);
		var fx = Mat(Color.white);
		// Prefabs: active objects under an inactive holder, copied by Spawn and Instantiate.
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);

		// Managers first: the others find them in their Awake.
		var managers = B.Go("Managers", (Transform)null, typeof(GameControlsManager), typeof(TimeManager), typeof(CoinManager), typeof(CrystalManager),
			typeof(SpeedUpPickupManager), typeof(PlatformLockManager), typeof(TutorialTriggerManager));
		// These are added after the managers created together above.
		var parts = managers.Add<MainGameParts>();
		var environment = managers.Add<EnvironmentManager>();
		var core = managers.Add<CoreManagers>();
		managers.Add<GlobalEffects>()._circlePS = PS("CirclePS", managers);
		B.Go("MusicObserver", managers, typeof(AudioSource), typeof(MusicObserver));
		managers.Add<MusicStarter>().Set("_musicAudioClips", new[] { LevelMusicClip }).Set("_volume", 0.8f).Set("_startOnlyIfNotAlreadyPlaying", true);
		var sounds = B.Go("GameSoundManager", managers, typeof(AudioSource));
		// A looping source whose clip name is the lowercased object name: "Flying" plays "flying".
		SkatingSoundController Loop(string name)
		{
			var go = B.Go(name, sounds, typeof(AudioSource));
			go.GetComponent<AudioSource>().clip = B.Clip(name.ToLowerInvariant());
			go.GetComponent<AudioSource>().loop = true;
			return go.Add<SkatingSoundController>().Set("_audioSource", go.GetComponent<AudioSource>());
		}
		var coinSounds = B.Go("Coins", sounds, typeof(AudioSource));
		sounds.Add<GameSoundManager>().Set("_audioSource", sounds.GetComponent<AudioSource>()).Set("_flyingSoundController", Loop("Flying"))
			.Set("_skatingSoundController", Loop("Skating"))
			.Set("_coinSoundController", coinSounds.Add<PitchIncreasingSoundController>().Set("_audioSource", coinSounds.GetComponent<AudioSource>()).Set("_audioClips", Clips("coin")))
			.Set("_jumpStartAudioClip", B.Clip("jump")).Set("_doubleJumpAudioClip", B.Clip("double_jump")).Set("_jumpFromNowhereAudioClip", B.Clip("jump_from_nowhere"))
			.Set("_stepAudioClips", Clips("step0", "step1")).Set("_landingAudioClips", Clips("landing0", "landing1")).Set("_colorSwitchAudioClips", Clips("switch_blue", "switch_red"))
			.Set("_crystalPickupAudioClips", Clips("crystal0", "crystal1")).Set("_lateColorSwitchAudioClips", Clips("late_switch0", "late_switch1")).Set("_deathAudioClip", B.Clip("death"))
			.Set("_finishAudioClip", B.Clip("finish")).Set("_skatePickupAudioClip", B.Clip("skate_pickup")).Set("_boltPickupAudioClip", B.Clip("bolt_pickup")).Set("_bodyHitAudioClip", B.Clip("body_hit"));

		// The course: gaps widen with the level number; the gate turns the player red over the second
		// gap, the locked platform wants blue until its lock opens (then it is red), neutral to the end.
		var level = B.Go("Level");
		// The gap cycles every four levels: 1.3 for levels 1, 5, 9…, up to 1.6 for 4, 8, 12….
		// Level 1 gives x1 12, x2 23.3, x3 34.6, x4 35.9, x5 41.9, end 57.9; the third gap runs
		// from x3 to x4.
		float g = 1.3f + 0.1f * ((number - 1) % 4), x1 = 12f, x2 = x1 + g + 10f, x3 = x2 + g + 10f, x4 = x3 + g, x5 = x4 + 6f, end = x5 + 16f;
		GameObject Platform(float from, float to, string tag, Material material, float top = 1f)
		{
			// The box is one unit high, centred at top − 0.5, so its upper face sits at top.
			var go = At("Platform", level, (from + to) / 2, top - 0.5f);
			go.tag = tag;
			go.layer = kGround;
			go.Add<BoxCollider2D>().size = new Vector2(to - from, 1f);
			go.Add<MeshRenderer>().sharedMaterial = material;
			return go;
		}
		// Starts behind the player, who stands at x 0 on this platform's top at y 1.
		Platform(-4f, x1, kBlue, blue);
		Platform(x1 + g, x2, kBlue, blue);
		Platform(x2 + g, x3, kRed, red);
		var locked = Platform(x4, x5, kRed, red);
		// A step down: a platform level with the one before would be met by its corner first.
		Platform(x5, end, kNeutral, neutral, 0.9f);
		// The lock sits over the centre of the locked platform.
		var platformLock = At("Lock", level, (x4 + x5) / 2, 1.2f).Add<PlatformLock>();
		platformLock._platformGO = locked;
		platformLock._platformMeshRenderer = locked.GetComponent<MeshRenderer>();
		platformLock._lockedMaterial = black;
		platformLock._lockedTag = kBlue;
		for (int i = 0; i < 5; i++)
			Trigger<Coin>(At("Coin", level, 4f + i, 1.4f), new Vector2(0.4f, 0.4f));
		foreach (var x in new[] { x1 + g / 2, x2 + g / 2, x3 + g / 2 })
			Trigger<Crystal>(At("Crystal", level, x, 2.3f), new Vector2(0.5f, 0.5f)).gameObject.Anim(("PickedUp", null, "PickUpAnimationDidFinish", 0.5f));
		void Pickup(float x, SpeedUpPickup.SpeedUpPickupTypeEnum type, int objectives)
		{
			var go = At(type.ToString(), level, x, 1.4f);
			Trigger<SpeedUpPickup>(go, new Vector2(0.5f, 0.5f)).Set("_speedUpPickupType", type).Set("_numberOfObjectivesToUnlockThis", objectives).Set("_deathAnimation", go.Add<Animation>());
		}
		// The bolt needs no objectives and the skate needs one; each stands 2 or 3 units past the
		// far side of its gap.
		Pickup(x1 + g + 2f, SpeedUpPickup.SpeedUpPickupTypeEnum.Bolt, 0);
		Pickup(x2 + g + 3f, SpeedUpPickup.SpeedUpPickupTypeEnum.Skate, 1);
		// A 0.2-wide gate over the middle of the second gap, spanning y 1 to 6.
		Trigger<BoxCollider2D>(At("AutoSwitchGate", level, x2 + g / 2, 3.5f), new Vector2(0.2f, 5f), kGate);
		// The bolt's speed lasts through the area.
		Trigger<AreaAffector>(At("Area", level, x1 + g + 6.5f, 2.5f), new Vector2(5f, 3f), kArea)._areaTypeMask = AreaAffector.AreaTypeEnum.NoFriction;
		// Eight tall and centred at 4, so y 0 to 8, two units before the course ends.
		var finish = Trigger<LevelFinish>(At("Finish", level, end - 2f, 4f), new Vector2(1f, 8f));
		finish._playerLayerMask = Mask(kPlayer);
		environment._levelFinish = finish;

		// Decorations, once each.
		var decorations = B.Go("Decorations", level);
		GameObject Deco(string name, float x, float y, float z = 2f) { var go = At(name, decorations, x, y, z); go.Add<MeshRenderer>(); return go; }
		Deco("SinMove", 6f, 4f).Add<SinMove>()._offset = new Vector3(0f, 0.5f, 0f);
		Deco("MoveInCircle", 10f, 5f).Add<MoveInCircle>().Set("_radius", 1f).Set("_speed", 1f);
		// z 8 lies farther back than the other decorations at z 2.
		Deco("MoveInDirection", 20f, 6f, 8f).Add<MoveInDirection>()._direction = new Vector3(-0.3f, 0f, 0f);
		var hanging = Deco("RotateBySpeed", 14f, 4f);
		// A starting velocity for RotateBySpeed to read.
		hanging.Add<Rigidbody>().velocity = new Vector3(0.5f, 0f, 0f);
		hanging.Add<RotateBySpeed>()._rigidbody = hanging.GetComponent<Rigidbody>();
		var turn = Deco("RotateByPlayerDistance", x3 - 2f, 3f).Add<RotateByPlayerDistance>();
		turn._endRotation = new Vector3(0f, 0f, 90f);
		turn._stopWhenPlayerIsOnTheRightSide = true;
		Deco("ActivateOnVisible", 16f, 3f).Add<ActivateOnVisible>()._gameObjects = new[] { B.Go("Sparkle", decorations) };
		Deco("EnableEmmisionOnVisible", 18f, 3f).Add<EnableEmmisionOnVisible>()._particleSystems = new[] { PS("Dust", decorations) };
		Deco("SpectrumMover", 22f, 3f).Add<SpectrumMover>();
		Deco("RMSMove", 24f, 3f).Add<RMSMove>()._offset = 0.5f;
		Deco("Jumping", 26f, 4f).Add<Jumping>();
		Deco("Billboard", 28f, 4f).Add<Billboard>();
		// A weight hung on a spring: the visual's rings run from the anchor down to the weight.
		var weight = Deco("Weight", x2 + 4f, 3f);
		weight.Add<SinMove>()._offset = new Vector3(0f, 0.3f, 0f);
		// The joint's anchor is half a unit above the weight's centre, on the side of the anchor
		// object 2 units higher.
		weight.Add<SpringJoint2D>().anchor = new Vector2(0f, 0.5f);
		weight.Add<SpringJoint2DFixer>();
		var anchor = Deco("SpringAnchor", x2 + 4f, 5f);
		var visible = anchor.Add<EnableOnVisible>();
		// The weight's SinMove is enabled when the anchor becomes visible.
		visible._components = new Behaviour[] { weight.GetComponent<SinMove>() };
		// The template lives under the inactive holder; InstantiateSpringVisual is handed it as
		// its prefab.
		var spring = B.Go("SpringVisual", prefabs).Add<SpringVisual>();
		spring._ringsTransforms = new[] { B.Go("Ring0", spring.gameObject).transform, B.Go("Ring1", spring.gameObject).transform, B.Go("Ring2", spring.gameObject).transform };
		var instantiate = anchor.Add<InstantiateSpringVisual>();
		instantiate._springVisualPrefab = spring.gameObject;
		instantiate._targetTransform = weight.transform;
		instantiate._enableOnVisible = visible;
		var hook = B.Go("Hook", anchor);
		// Half a unit above the anchor.
		hook.transform.localPosition = new Vector3(0f, 0.5f, 0f);
		var rope = B.Go("Rope", hook);
		rope.Add<MeshRenderer>();
		rope.Add<HangPoint>().Set("_targetTransform", weight.transform);
		// Behind the course at z 6 and below it at y −2.
		var tiles = At("EndlessTiles", level, 0f, -2f, 6f).Add<EndlessTilesGenerator>();
		tiles._levelStartX = -10f;
		tiles._range = 20f;
		tiles._separator = 4f;
		tiles._randomOffset = new Vector3(1f, 0.5f, 0f);
		tiles._tilePrefabs = new[] { B.Go("Tile0", prefabs).Add<NumberTag>(), B.Go("Tile1", prefabs).Add<NumberTag>() };

		// The player: its collider's bottom is at its position, where GroundedCheck looks for ground.
		var player = At("Player", null, 0f, 1f);
		player.layer = kPlayer;
		var body = player.Add<Rigidbody2D>();
		var playerBox = player.Add<BoxCollider2D>();
		// With offset 0.4 a box 0.8 tall spans 0 to 0.8 above the position, so at y 1 the player
		// stands on the first platform.
		playerBox.size = new Vector2(0.5f, 0.8f);
		playerBox.offset = new Vector2(0f, 0.4f);
		var color = player.Add<PlayerColor>();
		color._redGroundTag = kRed;
		color._blueGroundTag = kBlue;
		color._neutralGroundTag = kNeutral;
		var grounded = player.Add<GroundedCheck>().Set("_groundLayerMask", Mask(kGround));
		var movement = player.Add<PlayerMovement>();
		var jump = player.Add<PlayerJump>();
		var late = player.Add<LateColorSwitchBoost>();
		late._groundedCheck = grounded;
		late._playerMovement = movement;
		late._playerColor = color;
		var controller = player.Add<PlayerController>();
		var areaDetector = player.Add<AreaDetector>();
		areaDetector._areaAffectorLayerMask = Mask(kArea);
		player.Add<PlayerAutoSwitch>().Set("_autoSwitchGateLayerMask", Mask(kGate)).Set("_playerColor", color);
		var boost = player.Add<SpeedUpPickupPlayerBoost>().Set("_playerMovement", movement);
		var character = B.Go("Character", player);
		var skate = B.Go("Skate", character);
		// Hidden at start; CharacterAnimsController is given it.
		skate.SetActive(false);
		// The run animation's foot events.
		var run = character.Add<RunCycle>();
		run._animator = character.Anim();
		// The animator bool RunCycle reads.
		run._bool = "FloorGrounded";
		var footEvents = character.Add<CharacterAnimEvents>();
		character.Add<CharacterAnimsController>().Set("_groundCheck", grounded).Set("_playerJump", jump).Set("_playerRigidBody", body)
			.Set("_speedUpPickupPlayerBoost", boost).Set("_skateGO", skate);
		var mesh = character.Add<PlayerMeshController>();
		mesh._groundCheck = grounded;
		mesh._playerRigidBody = body;
		character.Add<CharacterColorSwitchRotation>()._playerColor = color;
		// The chameleon has its own material, kept apart from red and blue.
		var chameleon = Mat(Color.white);
		B.Go("Mesh", character).Add<MeshRenderer>().sharedMaterial = chameleon;
		var colors = character.Add<CharacterColors>();
		colors._redMaterial = red;
		colors._blueMaterial = blue;
		colors._playerColor = color;
		colors._chameleonMaterial = chameleon;
		var trail = B.Go("Trail", player).Add<HMTrail>().Set("_gradient", new Gradient()).Set("_material", fx);
		var playerTrail = player.Add<PlayerTrail>();
		playerTrail._trail = trail;
		playerTrail._playerController = controller;
		player.Add<PlayerSounds>().Set("_playerJump", jump).Set("_characterAnimEvents", footEvents).Set("_groundedCheck", grounded).Set("_playerColor", color)
			.Set("_playerController", controller).Set("_speedUpPickupPlayerBoost", boost);

		// The player's effects.
		var effects = B.Go("PlayerEffects");
		var jumpPS = B.Go("JumpPS", effects, typeof(ParticleSystem)).Add<JumpPS>();
		jumpPS._playerJump = jump;
		jumpPS._playerTransform = player.transform;
		effects.Add<JumpingEffect>().Set("_jump0PS", PS("Jump0PS", effects)).Set("_jump1PS", PS("Jump1PS", effects)).Set("_playerJump", jump).Set("_playerTransform", player.transform);
		effects.Add<PlayerSkateEffect>().Set("_flyingParticleSystem", PS("FlyingPS", effects)).Set("_groundParticleSystem", PS("SkateGroundPS", effects))
			.Set("_playerRigidbody2D", body).Set("_anchorTransform", character.transform).Set("_groundedCheck", grounded).Set("_playerJump", jump)
			.Set("_playerColor", color).Set("_blueMaterial", blue).Set("_redMaterial", red);
		effects.Add<PlayerColorSwitchEffect>().Set("_playerColor", color).Set("_switchPS", PS("SwitchPS", effects)).Set("_playerRigidbody2D", body);
		B.Go("GroundMovementPS", effects, typeof(ParticleSystem)).Add<GroundMovementPS>().Set("_groundCheck", grounded);
		var debris = effects.Add<GroundHitDebrisManager>();
		GameObject Debris(string name)
		{
			var go = B.Go(name, prefabs, typeof(Rigidbody));
			go.Add<GroundHitDebris>().Set("_meshTransform", B.Go("Mesh", go).transform);
			return go;
		}
		debris._blueGroundHitDebrisPrefab = Debris("BlueDebris");
		debris._redGroundHitDebrisPrefab = Debris("RedDebris");
		effects.Add<GroundHitEffect>().Set("_playerColor", color).Set("_groundedCheck", grounded).Set("_particleSystem", PS("GroundHitPS", effects)).Set("_groundHitDebrisManager", debris);
		var death = effects.Add<GroundDeathEffect>();
		death._groundHitDebrisManager = debris;
		death._displacementPS = PS("DisplacementPS", effects);
		death._smokePS = PS("SmokePS", effects);
		// The controller's references are set here, once the death effect exists.
		controller._groundDeathEffect = death;
		controller._areaDetector = areaDetector;
		controller._character = character;
		effects.Add<LateColorSwitchBoostEffect>().Set("_particleSystem", PS("BoostPS", effects)).Set("_lateColorSwitchBoost", late).Set("_playerRigidbody2D", body);
		effects.Add<SkatingRunningSwitchEffect>().Set("_speedUpPickupPlayerBoost", boost).Set("_switchToRunningPS", PS("RunningPS", effects)).Set("_playerTransform", player.transform);
		B.Go("Shadow", effects).Add<ShadowProjector>().Set("_playerTransform", player.transform).Set("_platformsLayerMask", Mask(kGround));

		// The camera: follow, angle, shake, and the depth-of-field chain that LastCamera presents.
		var rig = B.Go("CameraRig");
		var follow = rig.Add<GameCameraFollow>().Set("_playerTransform", player.transform);
		var pod = B.Go("CameraPod", rig);
		pod.Add<GameCameraAngle>().Set("_playerTransform", player.transform);
		var cameraGo = B.Go("MainCamera", pod);
		cameraGo.tag = "MainCamera";
		var camera = cameraGo.Add<Camera>();
		var shake = cameraGo.Add<Screenshake>().Set("_strengthCurve", AnimationCurve.Linear(0f, 1f, 1f, 0f));
		var last = B.Go("LastCamera", rig).Add<LastCamera>().Set("_material", fx);
		last._camera = last.gameObject.Add<Camera>();
		last._camera.enabled = false;
		cameraGo.Add<MainEffect>().Set("_lastCamera", last).Set("_unblurredLayerMask", Mask(kUnblurred)).Set("_overlayLayerMask", Mask(kOverlay))
			.Set("_mainEffectMaterial", fx).Set("_screenSpaceEffectSharpMaterials", new[] { fx });
		var fog = cameraGo.Add<CustomFog>();
		fog._fogStart = 10f;
		var background = B.Go("BackgroundCamera", pod);
		// Depth −1 is lower than the default, so this camera renders before the main camera.
		background.Add<Camera>().depth = -1;
		// 16:9 at 480×270 with a 16-bit depth buffer.
		background.Add<RenderTextureCamera>()._myTargetTexture = new RenderTexture(480, 270, 16);
		var fixedFollow = B.Go("Backdrop", rig).Add<FixedFollow>();
		fixedFollow.followObject = player;
		fixedFollow.fixedY = true;
		// Tiles are placed around the camera rig.
		tiles._centerTransform = rig.transform;
		parts._mainCamera = camera;
		parts._mainCameraScreenshake = shake;
		parts._gameCameraFollow = follow;
		parts._playerRigidbody2D = body;
		parts._playerController = controller;

		// The level's flow, before the HUD whose pause button calls it.
		var flow = B.Go("GameplayManager");
		var gameplay = flow.Add<GameplayManager>();
		flow.Add<GameSoundController>().Set("_gameplayManager", gameplay);

		// Host clicks and events need an active event system.
		B.Go("EventSystem").Add<EventSystem>();
		var hud = B.Go("HUD");
		var hudManager = hud.Add<HUDManager>();
		var topBar = B.Go("TopBar", hud).Add<HUDTopBar>();
		topBar._timeText = B.Text("Time", topBar.gameObject, "00.00");
		topBar._timeImage = B.Go("TimeImage", topBar.gameObject).Add<RawImage>();
		hudManager._HUDTopBar = topBar;
		core._HUDManager = hudManager;
		B.Button("PauseButton", hud, gameplay);
		var menuGo = B.Go("PauseMenu", hud);
		var menu = menuGo.Add<PauseMenuManager>();
		menu._animator = menuGo.Anim();
		PanelAnimation.Follow(menuGo, menu._animator, "ShowMenu");
		PauseObjective Objective(int i)
		{
			var o = B.Go("Objective" + i, menuGo).Add<PauseObjective>();
			PanelAnimation.Follow(o.gameObject, menu._animator, "Tutorial", hideWhenSet: true); // tutorials have no objectives
			o._checkmarkImage = B.Image("Checkmark", o.gameObject);
			o._detailText = B.Text("Detail", o.gameObject);
			o._lockImage = B.Image("Lock", o.gameObject);
			return o;
		}
		menu._objective0 = Objective(0);
		menu._objective1 = Objective(1);
		menu._objective2 = Objective(2);
		B.Button("HomeButton", menuGo, menu);
		B.Button("RestartButton", menuGo, menu);
		B.Button("ContinueButton", menuGo, menu);
		// The indicator template stays under the inactive holder.
		var bonus = B.Text("BonusIndicator", prefabs).gameObject;
		bonus.Add<DoubleColorText>();
		bonus.Add<BonusIndicator>();
		var bonuses = B.Go("BonusIndicators", hud).Add<BonusIndicatorManager>();
		bonuses._bonusIndicatorPrefab = bonus;
		var skateIndicator = B.Go("SkateIndicator", hud, typeof(CanvasGroup));
		var skateBar = B.Go("Bar", skateIndicator);
		skateIndicator.Add<SkateIndicator>().Set("_speedUpPickupPlayerBoost", boost).Set("_canvasGroup", skateIndicator.GetComponent<CanvasGroup>())
			.Set("_slider", B.Go("Slider", skateBar).Add<Slider>()).Set("_mainObjects", skateBar);
		// The overlay child starts inactive. It is the only child, so GetChild(0) below returns
		// it.
		GameObject Overlay(string name) { var go = B.Go(name, hud); B.Go("Overlay", go).SetActive(false); return go; }
		var deathEffect = Overlay("DeathEffect").Add<DeathEffect>();
		deathEffect._overlayCanvasGO = deathEffect.transform.GetChild(0).gameObject;
		deathEffect._overlayImage = deathEffect._overlayCanvasGO.Add<Image>();
		deathEffect._timeCurve = AnimationCurve.Linear(0f, 0.3f, 1f, 0.1f);
		deathEffect._overlayImageCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		var finishEffect = Overlay("FinishEffect").Add<FinishEffect>();
		var finishOverlay = finishEffect.transform.GetChild(0).gameObject;
		finishEffect.Set("_overlayCanvasGO", finishOverlay).Set("_overlayImage", finishOverlay.Add<Image>()).Set("_timeCurve", AnimationCurve.Linear(0f, 0.5f, 1f, 0f))
			.Set("_overlayImageCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f)).Set("_cameraZoomCurve", AnimationCurve.Linear(0f, 1f, 1f, 0.5f))
			.Set("_levelFinishSizeCurve", AnimationCurve.Linear(0f, 1f, 1f, 3f)).Set("_rotationCurve", AnimationCurve.Linear(0f, 0f, 1f, 0.25f));
		var startFade = B.Go("StartEffect", hud);
		startFade.Add<StartEffect>().Set("_animator", startFade.Anim());
		gameplay._pauseMenuManager = menu;
		gameplay._deathEffect = deathEffect;
		gameplay._finishEffect = finishEffect;
		gameplay._bonusIndicatorManager = bonuses;
		// Everything below exists only in tutorial levels.
		if (!tutorial)
			return;

		// Tutorials: slow-motion regions with hints, and a trigger that shows a screen until closed.
		var tutorialHUD = B.Go("TutorialHUD", hud);
		var hint = B.Go("Hint", tutorialHUD, typeof(CanvasGroup));
		var fadeText = hint.Add<HUDFadeText>();
		fadeText._text = B.Text("Text", hint);
		fadeText._canvasGroup = hint.GetComponent<CanvasGroup>();
		tutorialHUD.Add<TutorialHUDManager>().Set("_animator", tutorialHUD.Anim()).Set("_tutorialControlsAnimator", B.Go("Controls", tutorialHUD).Anim()).Set("_tutorialFadeText", fadeText);
		var screens = B.Go("TutorialScreens", hud);
		var screenManager = screens.Add<TutorialScreenManager>();
		var screen = B.Go("ObjectivesScreen", screens).Add<TutorialScreen>();
		// Must match the trigger's ID below.
		screen._ID = "Objectives";
		screen._tutorialAnimation = B.Go("Animation", screen.gameObject).Add<ShowHideAnimationController>();
		screen._tutorialUIAnimation = B.Go("UI", screen.gameObject).Add<ShowHideAnimationController>();
		var ui = screen._tutorialUIAnimation.gameObject;
		PanelAnimation.Follow(ui, ui.Anim(), "Show");
		Label("Title", ui, "TutorialScreenTitle");
		Label("Text", ui, "TutorialScreenText");
		Label("Label", B.Button("CloseButton", ui, screenManager).gameObject, "TutorialScreenClose");
		screenManager._tutorialScreens = new[] { screen };
		// A trigger 4 tall at x 2, close to the start.
		Trigger<TutorialTrigger>(At("TutorialTrigger", level, 2f, 2f), new Vector2(0.5f, 4f)).Set("_ID", "Objectives")._playerLayerMask = Mask(kPlayer);
		var regions = B.Go("TutorialRegions", level).Add<RangeRegionManager>();
		void Region(string id, float from, float to, float timeScale)
		{
			// The region starts at from and is to − from wide; its text key equals its ID.
			var region = At(id, regions.gameObject, from, 1f).Add<TextTutorialRegion>().Set("_key", id);
			region._ID = id;
			region._width = to - from;
			region._timeScale = timeScale;
		}
		// Level 1 regions: 9–12, 20.3–23.3, 32.6–34.6, and 34.6–35.9 over the third gap.
		Region("TapToJump", x1 - 3f, x1, 0.3f);
		Region("HoldToJump", x2 - 3f, x2, 0.3f);
		Region("JumpAndSwitch", x3 - 2f, x3, 0.5f);
		Region("TapToSwitch", x3, x4, 0.3f);
		// Level 1, 4, 7… gets IntroTutorial, 2, 5, 8… gets Tutorial1, and multiples of 3 get
		// Tutorial2.
		Tutorial script = (number % 3) switch { 1 => level.Add<IntroTutorial>(), 2 => level.Add<Tutorial1>(), _ => level.Add<Tutorial2>() };
		script._rangeRegionManager = regions;
	}

	public static IEnumerable<string> ShowLevel()
	{
		// Empty outside a level, so other scenes add no lines to show.
		var player = Object.FindObjectOfType<PlayerController>();
		var gameplay = Object.FindObjectOfType<GameplayManager>();
		if (player == null || gameplay == null)
			yield break;
		string F(float v) => v.ToString("0.00", CultureInfo.InvariantCulture);
		var p = player.transform.position;
		yield return "player x=" + F(p.x) + " y=" + F(p.y) + " color=" + player.GetComponent<PlayerColor>().CurrentColor + " state=" + player.PlayerState
			+ " ground=" + (player.GetComponent<GroundedCheck>().GroundTag ?? "no");
		var coins = Object.FindObjectOfType<CoinManager>();
		var crystals = Object.FindObjectOfType<CrystalManager>();
		yield return "game state=" + gameplay.GameState + " time=" + Object.FindObjectOfType<HUDTopBar>()._timeText.text
			+ " coins=" + coins.NumberOfPickedCoins + "/" + coins.NumberOfCoins + " crystals=" + crystals.NumberOfPickedCrystals + "/" + crystals.NumberOfCrystals;
	}
}
