/*
 * Builds each level's scene in code. Each builder creates named GameObjects, adds the game's
 * components and sets the fields those components read. Host.Frame runs the builder and then, in
 * the same frame, gives the new scripts their Start. Menu hangs its panels and buttons off one
 * holder object. Level1 and Tutorial share the playfield that Arena builds and add their own
 * score, pause or tutorial objects. Every button and slider made here sends its message to the
 * level's holder, where each component with a matching method receives it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's three scenes, Menu, Level1 and Tutorial, built in code in their plainest form: the
/// objects, components and fields that the scripts use. Missing art is left blank. Prefabs stand
/// under the inactive "Prefabs" object, so they never run and are never found.
/// </summary>
public static class Scenes {

	public static void Menu () {
		// The holder is the target of every button and slider, and the host offers a message to
		// each MonoBehaviour on it, so the UI manager and GooglePlayManagement both get every
		// message.
		GameObject holder = Make ("Script Holder", null);
		UIManager_MainMenu ui = holder.AddComponent<UIManager_MainMenu> ();
		holder.AddComponent<GooglePlayManagement> ();

		GameObject root = Make ("UI Root", null);
		LoadScreen loadScreen = root.AddComponent<LoadScreen> ();
		loadScreen.loadingScreen = Make ("Loading Screen", root);
		loadScreen.audio = Make ("Music", root);
		// The music source is marked playing from the first frame; in this engine Play only sets a
		// flag.
		loadScreen.audio.AddComponent<AudioSource> ().Play ();

		ui.menuPanel = Make ("Menu Panel", root);
		Button ("Play", ui.menuPanel, holder, "LoadArcade");
		Button ("Tutorial", ui.menuPanel, holder, "LoadTutorial");
		Button ("Settings", ui.menuPanel, holder, "ShowSettings");
		Button ("Achievements", ui.menuPanel, holder, "ShowAchievementPanel");
		Button ("Leaderboard", ui.menuPanel, holder, "ShowLeaderBoard");
		Button ("Rate Us", ui.menuPanel, holder, "RateUs");
		// Button returns the UIButtonMessage, so .gameObject is needed to add further components
		// to the same object.
		GameObject signIn = Button ("Sign In", ui.menuPanel, holder, "SignIn").gameObject;
		signIn.AddComponent<ChangeWhenSignedIn> ();
		// The label and sprite share the Sign In object, so the show command lists them under that
		// name.
		signIn.AddComponent<UILabel> ();
		signIn.AddComponent<UISprite> ();

		// Panels start inactive, so GameObject.Find and FindObjectsOfType skip them and all their
		// children until a script activates the panel.
		ui.settingsPanel = Panel ("Settings Panel", root);
		// The function names must match the receiver's method names exactly as written. On its
		// Start, each slider sends its current value (1 unless set) to the holder once.
		ui.graphicsSlider = Slider ("Graphics", ui.settingsPanel, holder, "OnGraphisSliderChange");
		ui.volumeSlider = Slider ("Volume", ui.settingsPanel, holder, "VolumeSliderChanged");
		Button ("Accept", ui.settingsPanel, holder, "AcceptChanges");
		Button ("Cancel", ui.settingsPanel, holder, "CancelChanges");

		ui.PleaseSignInPanel = Panel ("Please Sign In Panel", root);
		Button ("Please Sign In", ui.PleaseSignInPanel, holder, "SignIn");
		Button ("Close", ui.PleaseSignInPanel, holder, "ClosePleaseSignInPanel");

		ui.achievementPanel = Panel ("Achievement Panel", root);
		ui.achievementContainer = Make ("Achievement Container", ui.achievementPanel);
		// Both Back buttons share a name, and Find returns the first active one. While only one of
		// these panels is shown, click Back reaches that panel's button.
		Button ("Back", ui.achievementPanel, holder, "HideAchievementPanel");
		ui.leaderboardPanel = Panel ("Leaderboard Panel", root);
		ui.leaderboardContainer = Make ("Leaderboard Container", ui.leaderboardPanel);
		Button ("Back", ui.leaderboardPanel, holder, "HideLeaderBoard");
	}

	public static void Level1 () {
		GameObject holder = Make ("Script Holder", null);
		// The host calls Start and Update in component order, so ScoreManager runs before the
		// arena's TrapManager and VfxManager, which Arena adds to this holder next.
		ScoreManager score = holder.AddComponent<ScoreManager> ();
		CreatureEmitter emitter = Arena (holder, true);
		holder.AddComponent<GooglePlayManagement> ();
		ThemeSongManager themes = holder.AddComponent<ThemeSongManager> ();
		// The holder carries two AudioSources. theme is added first, so
		// GetComponent<AudioSource>() on the holder returns it rather than bossTheme.
		themes.theme = holder.AddComponent<AudioSource> ();
		themes.theme.Play ();
		themes.bossTheme = holder.AddComponent<AudioSource> ();
		PauseMenuControl pause = holder.AddComponent<PauseMenuControl> ();
		holder.AddComponent<HogsAdmobManager> ();
		holder.AddComponent<AdmobSetup> ();

		score.WolvesToMissBeforePacksArrive = 10;
		score.PigCountingText = Counter ("Pig Count");
		score.WolfCountingText = Counter ("Wolf Count");
		score.PackProgressIndicator = Make ("Pack Progress", null);
		// The slider has no eventReceiver, so setting it to 0 from its initial 1 sends nothing.
		score.PackProgressIndicator.AddComponent<UISlider> ().sliderValue = 0;

		// The warning starts 100 units below its root position. With height 100, AnimateUpDown
		// raises it to y 0 in 0.5 s, holds it for 2 s, then lowers it in 0.5 s.
		emitter.WolfPackWarning = Make ("Wolf Pack Warning", null, new Vector3 (0, -100, 0));
		emitter.WolfPackWarning.AddComponent<UILabel> ().text = "Wolf Pack!";
		AnimateUpDown warning = emitter.WolfPackWarning.AddComponent<AnimateUpDown> ();
		warning.height = 100;
		warning.holdTime = 2;

		score.EndScreen = Panel ("End Screen", null);
		score.PigsSavedLabel = Make ("Pigs Saved", score.EndScreen);
		score.PigsSavedLabel.AddComponent<UILabel> ();
		score.WolvesSlainLabel = Make ("Wolves Slain", score.EndScreen);
		score.WolvesSlainLabel.AddComponent<UILabel> ();
		score.AlphaSlainLabel = Make ("Alphas Slain", score.EndScreen);
		score.AlphaSlainLabel.AddComponent<UILabel> ();
		// Each end-screen button gets a second UIButtonMessage. A click reaches both in the order
		// they were added, so Restart or Exit is sent first and ShowInterstitial second.
		foreach (UIButtonMessage button in new UIButtonMessage[] { Button ("Play Again", score.EndScreen, holder, "Restart"), Button ("Main Menu", score.EndScreen, holder, "Exit") }) {
			UIButtonMessage ad = button.gameObject.AddComponent<UIButtonMessage> ();
			ad.target = holder;
			ad.functionName = "ShowInterstitial";
		}

		pause.PauseMenu = Panel ("Pause Menu", null);
		Button ("Resume", pause.PauseMenu, holder, "Resume");
		Button ("Restart", pause.PauseMenu, holder, "Restart");
		Button ("Exit", pause.PauseMenu, holder, "Exit");
		pause.LoadingScreen = Make ("Loading Screen", null);

		Make ("Windmill", null, new Vector3 (80, 0, 30)).AddComponent<Rotate> ().RotationSpeed = new Vector3 (0, 1, 0);
	}

	public static void Tutorial () {
		GameObject holder = Make ("Script Holder", null);
		TutorialManager tutorial = holder.AddComponent<TutorialManager> ();
		// The arena is built without auto-emitting, and its emitter is given to the
		// TutorialManager.
		tutorial.spawner = Arena (holder, false);
		holder.AddComponent<TestManager> ();

		tutorial.tutorialPanel = Make ("Tutorial Panel", null);
		tutorial.instructions = Make ("Instructions", tutorial.tutorialPanel).AddComponent<UILabel> ();
		// This button has no function name. tutorial.buttonEvent keeps its UIButtonMessage, so
		// code holding it can assign one.
		tutorial.buttonEvent = Button ("Next", tutorial.tutorialPanel, holder, null);
		// Made at the root, so this button stays findable while the panels are hidden.
		Button ("Restart", null, holder, "Restart");
		tutorial.loadingScreen = Make ("Loading Screen", null);
	}

	/// <summary>
	/// Camera, ground, 11 lanes at x 95 to 105, the emitter with its pool and prefabs, the blade,
	/// the respawn trigger behind it, and the holder's TrapManager and VfxManager.
	/// </summary>
	static CreatureEmitter Arena (GameObject holder, bool autoEmit) {
		// At size 24 there are 240 / 24 = 10 pixels a unit, so the 800 x 480 screen covers world x
		// 60 to 140 and z -8 to 40. The emitter at z 38 and the respawn box at z -6 both fall
		// inside it.
		Make ("Main Camera", null, new Vector3 (100, 20, 16)).AddComponent<Camera> ().orthographicSize = 24;
		// The box top is at y 0 (centre -0.5, height 1) and spans x 60 to 140, z -14 to 46. Any
		// point on screen therefore raycasts onto the ground at y 0.
		Make ("Ground", null, new Vector3 (100, -0.5f, 16)).AddComponent<Collider> ().size = new Vector3 (80, 1, 60);
		GameObject prefabs = Make ("Prefabs", null);
		// Copies made by Instantiate have no parent and keep their own active flag, which is true.
		// So a clone of a prefab under this inactive object is active and runs.
		prefabs.SetActive (false);

		GameObject emitterObject = Make ("Pig Emitter", null, new Vector3 (100, 0, 38));
		CreatureEmitter emitter = emitterObject.AddComponent<CreatureEmitter> ();
		emitter.normalFrequencyBand = new Vector2 (1, 3);
		emitter.wolfPackFrequency = new Vector2 (.3f, .6f);
		emitter.AutoEmit = autoEmit;
		emitter.lanes = new List<GameObject> ();
		// i from 0 to 10 gives 11 lanes, from x 95 to x 105 one unit apart, matching the blade's
		// bounds of 95 to 105.
		for (int i = 0; i <= 10; i++) {
			GameObject lane = Make ("Lane " + i, null, new Vector3 (95 + i, 0, 16));
			lane.AddComponent<Lane> ().Cooldown = 1;
			emitter.lanes.Add (lane);
		}

		CreaturePool pool = emitterObject.AddComponent<CreaturePool> ();
		pool.poolSize = 10;
		GameObject pigObject = Make ("Pig", prefabs);
		Pig pig = pigObject.AddComponent<Pig> ();
		pigObject.AddComponent<AudioSource> ();
		pig.controller = pigObject.AddComponent<CharacterController> ();
		// Pigs animate through an Animator on their Mesh child, while wolves and alphas use
		// Animation, so scripts must look up the matching type.
		pig.mesh = Mesh (pigObject);
		pig.mesh.AddComponent<Animator> ();
		pig.bloodPuddle = Particles ("Blood Puddle", pigObject);
		// Each pool array holds a single prototype to copy from.
		pool.Pigs = new GameObject[] { pigObject };

		GameObject wolfObject = Make ("Wolf", prefabs);
		Wolf wolf = wolfObject.AddComponent<Wolf> ();
		wolfObject.AddComponent<AudioSource> ();
		wolfObject.AddComponent<Collider> ();
		wolf.mesh = Mesh (wolfObject);
		wolf.mesh.AddComponent<Animation> ();
		wolf.bloodPuddle = Particles ("Blood Puddle", wolfObject);
		wolf.bloodSplash = Particles ("Blood Splash", wolfObject);
		wolf.animationSpeed = 1;
		pool.Wolves = new GameObject[] { wolfObject };

		pool.WolfAlphaPrototype = Make ("Wolf Alpha", prefabs);
		WolfAlpha alpha = pool.WolfAlphaPrototype.AddComponent<WolfAlpha> ();
		pool.WolfAlphaPrototype.AddComponent<AudioSource> ();
		pool.WolfAlphaPrototype.AddComponent<Collider> ();
		alpha.mesh = Mesh (pool.WolfAlphaPrototype);
		alpha.mesh.AddComponent<Animation> ();
		alpha.bloodPuddle = Particles ("Blood Puddle", pool.WolfAlphaPrototype);
		alpha.bloodSplash = Particles ("Blood Splash", pool.WolfAlphaPrototype);
		alpha.animationSpeed = 1;
		// Empty clips, textures and materials only make these fields non-null; in this engine they
		// carry no data.
		alpha.Sound_Howl = new AudioClip ();
		alpha.Sound_Blood = new AudioClip ();

		GameObject bladeObject = Make ("Blade", null, new Vector3 (100, 0, 0));
		bladeObject.tag = "Player";
		BladeControl blade = bladeObject.AddComponent<BladeControl> ();
		blade.bloodyBlade = new Texture ();
		blade.bounds = new Vector2 (95, 105);
		blade.momentumAdd = 1 / 32f;
		blade.dampening = 1 / 64f;
		blade.momentumCap = .25f;
		blade.leftSparks = Particles ("Left Sparks", bladeObject).particleSystem;
		// .particleSystem fetches the ParticleSystem component from the child object that
		// Particles just made.
		blade.rightSparks = Particles ("Right Sparks", bladeObject).particleSystem;
		bladeObject.AddComponent<BladeSpin> ().rotationSpeed = 10;
		bladeObject.AddComponent<AudioSource> ();
		bladeObject.AddComponent<Renderer> ().sharedMaterial = new Material ();
		bladeObject.AddComponent<Collider> ();

		GameObject respawn = Make ("Respawn", null, new Vector3 (100, 0, -6));
		respawn.tag = "Respawn";
		// The box is 20 wide at z -6, covering x 90 to 110 and so every lane. A creature's
		// collider that reaches it starts an overlap, and both objects get OnTriggerEnter.
		respawn.AddComponent<Collider> ().size = new Vector3 (20, 1, 1);

		TrapManager traps = holder.AddComponent<TrapManager> ();
		traps.trapCount = 3;
		traps.doubleClickTime = .3f;
		traps.UiIndicator = Counter ("Trap Count");
		traps.Trap = Make ("Trap", prefabs);
		traps.Trap.tag = "Trap";
		traps.Trap.AddComponent<Trap> ();
		traps.Trap.AddComponent<Animation> ();
		traps.Trap.AddComponent<AudioSource> ();
		// The engine treats a SphereCollider as a box of its size, here the default 1 x 1 x 1.
		traps.Trap.AddComponent<SphereCollider> ();

		VfxManager vfx = holder.AddComponent<VfxManager> ();
		vfx.toonHouses = new Material ();
		vfx.toonShrooms = new Material ();
		vfx.sawRail = new Material ();
		vfx.terrain = new Material ();
		// The four materials start empty; reading an unset float from them gives 0.
		vfx.SaturationIncrement = .05f;
		return emitter;
	}

	/// <summary>
	/// A new object under parent, at position relative to it.
	/// </summary>
	static GameObject Make (string name, GameObject parent, Vector3 position = new Vector3 ()) {
		GameObject made = new GameObject (name);
		if (parent != null) {
			// Setting parent keeps the world position, but the next line overwrites the local
			// position. For example, Mesh at the default (0, 0, 0) sits exactly on its parent.
			made.transform.parent = parent.transform;
		}
		made.transform.localPosition = position;
		return made;
	}

	static GameObject Panel (string name, GameObject parent) {
		GameObject panel = Make (name, parent);
		// The panel is disabled only after Make has placed it, so its children can still be added
		// below it.
		panel.SetActive (false);
		return panel;
	}

	static UIButtonMessage Button (string name, GameObject parent, GameObject target, string functionName) {
		UIButtonMessage button = Make (name, parent).AddComponent<UIButtonMessage> ();
		button.target = target;
		button.functionName = functionName;
		return button;
	}

	static UISlider Slider (string name, GameObject parent, GameObject receiver, string functionName) {
		UISlider slider = Make (name, parent).AddComponent<UISlider> ();
		slider.eventReceiver = receiver;
		// This overrides the slider's default function name, OnSliderChange.
		slider.functionName = functionName;
		return slider;
	}

	static GameObject Counter (string name) {
		GameObject counter = Make (name, null);
		// Counters start at "0" at the root, so they are always findable. NumberPop at 1.5 makes
		// each pop shrink from 1.5 back to 1 over 0.3 s.
		counter.AddComponent<UILabel> ().text = "0";
		counter.AddComponent<NumberPop> ().popScale = 1.5f;
		return counter;
	}

	static GameObject Mesh (GameObject parent) {
		GameObject mesh = Make ("Mesh", parent);
		mesh.AddComponent<Renderer> ();
		return mesh;
	}

	static GameObject Particles (string name, GameObject parent) {
		GameObject particles = Make (name, parent);
		particles.AddComponent<ParticleSystem> ();
		return particles;
	}
}
