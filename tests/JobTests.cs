/*
 * Drives the game end to end through the host: each test loads a scene with Play.Load, feeds
 * clicks, taps, key presses and frames through Host, then checks scene objects, preferences,
 * Time.timeScale and the captured console text. All of this state is static and shared, so Play's
 * constructor resets it before every test, and test parallelization is turned off. Scene changes
 * happen only when a frame runs, which is why the helpers end with Host.Frame. Time passes only
 * through Host.Run and RunUntil.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh install: no preferences, signed out, time running.</summary>
public abstract class Play
{
	protected StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test.
	/// </summary>
	protected Play()
	{
		// Clears the in-memory preference cache, so reads see nothing even if an earlier test's
		// Save left a file.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		// Cleared so no platform or sign-in carries over from an earlier test.
		Social.Active = null;
		Host.quit = false;
		// Drops any press left held by an earlier test, such as the one in the blade test.
		Host.Release();
		// Unset so authentication has no account until a test sets one, as SignIn does.
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", null);
		NewRun();
		// Replaced for each test so assertions see only that test's output.
		Console.SetOut(output);
	}

	/// <summary>The program starts again: the preference cache is gone.</summary>
	protected static void NewRun() => typeof(PreferenceManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

	/// <summary>Loads a level as the program does; narrow sets the new scene's fields before it starts.</summary>
	protected static void Load(string level, Action narrow = null)
	{
		// The builders are registered again on every call because the next lines wrap one in
		// place; without this, a second Load of the same level would also run the previous test's
		// narrow action.
		Host.levels["Menu"] = Scenes.Menu;
		Host.levels["Level1"] = Scenes.Level1;
		Host.levels["Tutorial"] = Scenes.Tutorial;
		Action build = Host.levels[level];
		// narrow runs right after the scene's objects are built, inside the same load. NoEmission,
		// for example, can then switch the emitter off before any frame emits.
		Host.levels[level] = () => { build(); narrow?.Invoke(); };
		Application.LoadLevel(level);
		// LoadLevel only records Host.nextLevel; this frame performs the switch.
		Host.Frame();
	}

	protected static void NoEmission() => Emitter.AutoEmit = false;
	/// <summary>
	/// Emitter and Pool are two components on the same "Pig Emitter" object.
	/// </summary>
	protected static CreatureEmitter Emitter => GameObject.Find("Pig Emitter").GetComponent<CreatureEmitter>();
	protected static CreaturePool Pool => GameObject.Find("Pig Emitter").GetComponent<CreaturePool>();
	protected static GameObject Holder => GameObject.Find("Script Holder");
	/// <summary>
	/// A cast, not an as-test: it gives null while Social.Active is null and throws if another
	/// platform is set.
	/// </summary>
	protected static PlayGamesPlatform Cloud => (PlayGamesPlatform)Social.Active;
	protected static string Text(string name) => GameObject.Find(name).GetComponent<UILabel>().text;
	protected static byte[] Utf8(string text) => Encoding.UTF8.GetBytes(text);
	/// <summary>
	/// Replaces the emitter's lane list, so the next emission uses only these lanes. In the tests,
	/// lane 0 sends a creature past the blade and lane 5 sends it into the blade.
	/// </summary>
	protected static void Lanes(params int[] lanes) => Emitter.lanes = lanes.Select(i => GameObject.Find("Lane " + i)).ToList();

	protected static void Click(string name)
	{
		// Sends OnClick straight to the named object, so the button fires without any hit test.
		// The frame then lets its effects, such as a requested load, take place.
		GameObject.Find(name).SendMessage("OnClick");
		Host.Frame();
	}

	/// <summary>
	/// One frame pressed, then one frame released. Two Taps in a row make the double tap that
	/// places a trap.
	/// </summary>
	protected static void Tap(float x, float y)
	{
		Host.Press(x, y);
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	/// <summary>
	/// The callback is ignored, and tests check the result right after this call, so they rely on
	/// authentication finishing inside it.
	/// </summary>
	protected static void SignIn(string account)
	{
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", account);
		Social.localUser.Authenticate(success => { });
	}

	protected static void RunUntil(Func<bool> done, float seconds)
	{
		// The frame budget is seconds / 0.02; for example, 10 seconds allows at most 500 frames.
		// The loop stops early once done is true.
		for (int i = 0; i < seconds / 0.02f && !done(); i++)
			Host.Frame();
		// Checked again after the loop, so running out of frames fails the test.
		Assert.True(done());
	}
}

public class JobTests : Play
{
	[Fact]
	public void MenuStartAppliesSavedQualityAndSetsFullVolumeOnTheFirstRunOnly()
	{
		// The saved quality is 3. VolumeSetting is unset and reads 0, so the first menu run has to
		// write 1.
		PlayerPrefs.SetInt("UnityQualitySetting", 3);
		Load("Menu");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.Equal(1f, PlayerPrefs.GetFloat("VolumeSetting"));

		PlayerPrefs.SetFloat("VolumeSetting", .4f);
		// The preference cache is dropped here; otherwise the second menu load would still see the
		// cached volume of 1 instead of .4.
		NewRun();
		Load("Menu");
		Assert.Equal(.4f, AudioListener.volume);
	}

	[Fact]
	public void SettingsShowCurrentValuesAcceptKeepsCancelRevertsVolumeSavesAtOnce()
	{
		PlayerPrefs.SetInt("UnityQualitySetting", 3);
		Load("Menu");
		Click("Settings");
		UISlider graphics = GameObject.Find("Graphics").GetComponent<UISlider>();
		// Quality 3 on the 0–5 range shows as 3/5 = 0.6 on the slider.
		Assert.Equal(.6f, graphics.sliderValue, 3);
		Assert.Equal(1f, GameObject.Find("Volume").GetComponent<UISlider>().sliderValue);
		graphics.sliderValue = .3f;
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		graphics.sliderValue = .2f;
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		// Cancel puts back the level that was saved before the preview changed it to 1.
		Click("Cancel");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.NotNull(GameObject.Find("Menu Panel"));

		Click("Settings");
		GameObject.Find("Graphics").GetComponent<UISlider>().sliderValue = 1;
		GameObject.Find("Volume").GetComponent<UISlider>().sliderValue = .3f;
		Assert.Equal(.3f, AudioListener.volume);
		// The volume is on disk before Accept, so moving the slider saves at once. SetFloat writes
		// it in invariant culture as "0.3".
		Assert.Contains("VolumeSetting\t0.3", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")));
		Click("Accept");
		// A slider value of 1 is the top of the range, level 5.
		Assert.Equal(5, PlayerPrefs.GetInt("UnityQualitySetting"));
		Assert.Null(GameObject.Find("Settings Panel"));
	}

	[Fact]
	public void AchievementsAndLeaderboardShowWhenSignedInElseAskToSignIn()
	{
		Load("Menu");
		// While signed out, Achievements swaps the menu panel for a sign-in prompt, and Close
		// brings the menu back.
		Click("Achievements");
		Assert.NotNull(GameObject.Find("Please Sign In Panel"));
		Assert.Null(GameObject.Find("Menu Panel"));
		Click("Close");
		Assert.NotNull(GameObject.Find("Menu Panel"));

		SignIn("Ada Lovelace");
		Social.ReportScore(7, "board", success => { });
		Click("Leaderboard");
		Assert.Null(GameObject.Find("Please Sign In Panel"));
		Assert.Contains("leaderboard board: 7", output.ToString());
	}

	[Fact]
	public void SignInShowsTheFirstNameAndMergesCloudTotals()
	{
		PlayerPrefs.SetInt("TotalPigsRescued", 55);
		PlayerPrefs.SetInt("TotalWolvesSlain", 5);
		Load("Menu");
		// Cloud values are staged before sign-in. Merging keeps the larger total in each slot:
		// pigs 55 local beats 40, and wolves 70 from the cloud beats 5.
		Cloud.UpdateState(GameSaveHandler.TotalPigSlot, Utf8("40"), new GameSaveHandler());
		Cloud.UpdateState(GameSaveHandler.TotalWolfSlot, Utf8("70"), new GameSaveHandler());
		Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "Ada Lovelace");
		Click("Sign In");
		Assert.Equal("Ada", Text("Sign In"));
		Assert.Equal("Scroll", GameObject.Find("Sign In").GetComponent<UISprite>().spriteName);
		Assert.Equal(55, PlayerPrefs.GetInt("TotalPigsRescued"));
		Assert.Equal(70, PlayerPrefs.GetInt("TotalWolvesSlain"));
	}

	[Fact]
	public void PlayFadesMusicAndLoadingScreenThenLoadsLevel1()
	{
		Load("Menu");
		Click("Play");
		// At 0.5 s the music volume and the loading screen's alpha are both about halfway, and by
		// 1.1 s Level1 has loaded.
		Host.Run(.5f);
		Assert.InRange(GameObject.Find("Music").GetComponent<AudioSource>().volume, .4f, .6f);
		Assert.InRange(GameObject.Find("Loading Screen").GetComponent<TweenAlpha>().alpha, .4f, .6f);
		Host.Run(.6f);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void RateUsOpensTheStorePage()
	{
		Load("Menu");
		Click("Rate Us");
		Assert.Contains("open https://play.google.com/store/apps/details?id=", output.ToString());
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		Load("Menu");
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.quit);
	}

	[Fact]
	public void ArcadeSpawnsPigsAndWolvesFromThePoolIntoLanes()
	{
		Load("Level1");
		Host.Run(6);
		// Only objects with x below 200 count, which leaves out ones parked far off, such as the
		// alpha at x 1000 checked in a later test.
		Pig[] pigs = UnityEngine.Object.FindObjectsOfType<Pig>().Where(p => p.transform.position.x < 200).ToArray();
		Wolf[] wolves = UnityEngine.Object.FindObjectsOfType<Wolf>().Where(w => w.transform.position.x < 200).ToArray();
		Assert.NotEmpty(pigs);
		Assert.NotEmpty(wolves);
		// The pool holds ten pigs in all, so each pig on the field is one fewer in the pool.
		Assert.Equal(10 - pigs.Length, Pool.PigPool.Count);
		// Every spawned creature's x equals the x of one of the emitter's lanes.
		Assert.All(pigs.Select(p => p.transform.position.x).Concat(wolves.Select(w => w.transform.position.x)),
			x => Assert.Contains(x, Emitter.lanes.Select(l => l.transform.position.x)));
	}

	[Fact]
	public void BladeSlidesWithMomentumStopsAtItsBoundsWithSparksAndSpins()
	{
		Load("Level1", NoEmission);
		Transform blade = GameObject.Find("Blade").transform;
		// A press on the right drives the blade right. After release it keeps sliding, so its x
		// still grows.
		Host.Press(800, 240);
		Host.Run(.2f);
		Host.Release();
		float released = blade.position.x;
		Host.Run(.2f);
		Assert.True(blade.position.x > released);

		// Holding on the left for 2 s pins the blade at its left bound, x 95, with left sparks,
		// sound and tilt.
		Host.Press(0, 240);
		Host.Run(2);
		Assert.Equal(95, blade.position.x);
		Assert.True(blade.GetComponent<BladeControl>().leftSparks.enableEmission);
		Assert.True(blade.GetComponent<AudioSource>().isPlaying);
		Assert.True(blade.eulerAngles.z > 0);
	}

	[Fact]
	public void APigThroughTheLanesIsSavedAndReturnsToThePool()
	{
		Load("Level1", NoEmission);
		Lanes(0);
		Emitter.EmitPig();
		// A pig through lane 0 is counted, the label is scaled up past 1, and the pig is back in
		// the pool of 10.
		RunUntil(() => Text("Pig Count") == "1", 10);
		Assert.True(GameObject.Find("Pig Count").transform.localScale.x > 1);
		Assert.Equal(10, Pool.PigPool.Count);
	}

	[Fact]
	public void APigOnTheBladeEndsTheGameSavesTotalsAndReports()
	{
		// One saved pig lifts the stored total from 2499 to 2500.
		PlayerPrefs.SetInt("TotalPigsRescued", 2499);
		Load("Level1", NoEmission);
		SignIn("Ada Lovelace");
		Lanes(0);
		Emitter.EmitPig();
		RunUntil(() => Text("Pig Count") == "1", 10);
		// Lane 5 sends the next pig into the blade, which ends the game and sets timeScale to 0.
		Lanes(5);
		Emitter.EmitPig();
		RunUntil(() => GameObject.Find("End Screen") != null, 10);
		Assert.Equal("Pigs Saved: 1", Text("Pigs Saved"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2500, PlayerPrefs.GetInt("TotalPigsRescued"));

		Social.ShowAchievementsUI();
		Social.ShowLeaderboardUI();
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_5: 25", output.ToString());
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID_1: 1", output.ToString());
		// The local total is zeroed and then reloaded from the cloud slot, which shows that the
		// end of the game pushed 2500 there.
		PlayerPrefs.SetInt("TotalPigsRescued", 0);
		Cloud.LoadState(GameSaveHandler.TotalPigSlot, new GameSaveHandler());
		Assert.Equal(2500, PlayerPrefs.GetInt("TotalPigsRescued"));
	}

	[Fact]
	public void AWolfOnTheBladeIsSlainBloodiesItAndSinksBackToThePool()
	{
		Load("Level1", NoEmission);
		// A wolf in lane 5 meets the blade. It is counted as slain and the blade's texture becomes
		// bloody.
		Emitter.EmitWolf(5);
		RunUntil(() => Text("Wolf Count") == "1", 10);
		BladeControl blade = GameObject.Find("Blade").GetComponent<BladeControl>();
		Assert.Same(blade.bloodyBlade, blade.renderer.sharedMaterial.mainTexture);
		// Nineteen more kills, twenty in all, leave the trap count at 4.
		for (int i = 0; i < 19; i++)
			Holder.SendMessage("SlayWolf");
		Assert.Equal("4", Text("Trap Count"));

		// The wolf from lane 5 is the one at x 100. It sinks below y 0 by 5.5 s and is deactivated
		// and back in the pool by 6.5 s.
		Wolf wolf = UnityEngine.Object.FindObjectsOfType<Wolf>().First(w => w.transform.position.x == 100);
		Host.Run(5.5f);
		Assert.True(wolf.transform.position.y < 0);
		Host.Run(1);
		Assert.False(wolf.gameObject.activeSelf);
		Assert.Equal(10, Pool.WolfPool.Count);
	}

	/// <summary>One wolf escapes, nine more are missed, and the pack begins.</summary>
	static void StartPack()
	{
		// The wolf from lane 0 escapes and starts the meter. Nine more misses make ten and start
		// the pack.
		Emitter.EmitWolf(0);
		RunUntil(() => GameObject.Find("Pack Progress").GetComponent<UISlider>().sliderValue > 0, 10);
		for (int i = 0; i < 9; i++)
			Holder.SendMessage("MissWolf");
	}

	[Fact]
	public void EscapedWolvesFillTheMeterAndStartAWolfPack()
	{
		Load("Level1", NoEmission);
		StartPack();
		// Starting the pack empties the meter and switches to the boss theme.
		Assert.Equal(0, GameObject.Find("Pack Progress").GetComponent<UISlider>().sliderValue);
		Assert.True(Holder.GetComponent<ThemeSongManager>().bossTheme.isPlaying);
		Host.Run(.5f);
		Assert.Equal(0, GameObject.Find("Wolf Pack Warning").transform.position.y, 1);
		Host.Run(2.7f);
		Material houses = Holder.GetComponent<VfxManager>().toonHouses;
		// By 3.2 s the houses' saturation has dropped below 0.1.
		Assert.True(houses.GetFloat("_Saturation") < .1f);

		WolfAlpha alpha = UnityEngine.Object.FindObjectsOfType<WolfAlpha>().Single(a => a.transform.position.x == 100);
		RunUntil(() => alpha.GetComponent<AudioSource>().clip == alpha.Sound_Howl, 3);
		// The alpha howls at z 24–25, and 3.5 s later it has come closer than z 24. Pack wolves
		// are tagged "pack" and move faster than 0.12.
		Assert.InRange(alpha.transform.position.z, 24, 25);
		Host.Run(3.5f);
		Assert.True(alpha.transform.position.z < 24);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<Wolf>(), w => w.tag == "pack" && w.speed > .12f);

		RunUntil(() => !Emitter.wolfPackActive, 15);
		Host.Run(.5f);
		// After the pack, the colour and the normal theme return, and difficulty has risen to 2.
		Assert.Equal(1, houses.GetFloat("_Saturation"));
		Assert.False(Holder.GetComponent<ThemeSongManager>().bossTheme.isPlaying);
		Assert.True(Holder.GetComponent<ThemeSongManager>().theme.isPlaying);
		Assert.Equal(2, Emitter.difficulty);
	}

	[Fact]
	public void TheSlainAlphaCountsReportsAndReturnsForTheNextPack()
	{
		Load("Level1", NoEmission);
		SignIn("Ada Lovelace");
		StartPack();
		GameObject alpha = Pool.GetWolfAlpha();
		WolfAlpha howling = alpha.GetComponent<WolfAlpha>();
		RunUntil(() => howling.GetComponent<AudioSource>().clip == howling.Sound_Howl, 8);
		// Two taps at (400, 330) while the alpha howls slay it.
		Tap(400, 330);
		Tap(400, 330);
		Assert.Equal(1, Holder.GetComponent<ScoreManager>().AlphasSlain);
		Host.Run(3);
		Assert.False(howling.collider.enabled);
		Assert.Equal("death", howling.GetComponentInChildren<Animation>().playing);
		Assert.True(Holder.GetComponent<ScoreManager>().WolvesSlain >= 1);
		Social.ShowAchievementsUI();
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_1: 100 unlocked", output.ToString());

		// The slain alpha is parked inactive at x 1000. Ten more misses bring the same object back
		// at x 100 for the next pack.
		Host.Run(5.5f);
		Assert.False(alpha.activeSelf);
		Assert.Equal(1000, alpha.transform.position.x);
		for (int i = 0; i < 10; i++)
			Holder.SendMessage("MissWolf");
		Host.Run(3.1f);
		Assert.True(alpha.activeInHierarchy);
		Assert.Equal(100, alpha.transform.position.x);
	}

	[Fact]
	public void ADoubleTapPlacesATrapThatKillsAWolfAndSinks()
	{
		Load("Level1", NoEmission);
		Tap(350, 240);
		Tap(500, 240);
		// Taps at two different places leave the count at 3. Two taps at the same spot place a
		// trap there, at x 95 and z 16, and drop the count to 2.
		Assert.Equal("3", Text("Trap Count"));
		Tap(350, 240);
		Tap(350, 240);
		Assert.Equal("2", Text("Trap Count"));
		GameObject trap = GameObject.Find("Trap(Clone)");
		Assert.Equal(95, trap.transform.position.x);
		Assert.Equal(16, trap.transform.position.z);

		// A wolf from lane 0 would escape, but the trap kills it, and 4.1 s later the trap is
		// gone.
		Emitter.EmitWolf(0);
		RunUntil(() => Text("Wolf Count") == "1", 5);
		Host.Run(4.1f);
		Assert.Null(GameObject.Find("Trap(Clone)"));
	}

	[Fact]
	public void EscapePausesAndResumeRestartAndExitLeaveThePause()
	{
		Load("Level1", NoEmission);
		// Escape pauses by setting timeScale to 0, and Resume sets it back to 1.
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("Pause Menu"));

		GameObject holder = Holder;
		Host.Key(KeyCode.Escape);
		Host.Frame();
		// Restart reloads the level about a second later with a new Script Holder and time
		// running.
		Click("Restart");
		Host.Run(1.1f);
		Assert.NotSame(holder, Holder);
		Assert.Equal(1, Time.timeScale);

		Host.Key(KeyCode.Escape);
		Host.Frame();
		Click("Exit");
		Host.Run(1.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheInterstitialShowsWhenThePlayerLeavesTheEndScreen()
	{
		Load("Level1", NoEmission);
		// The game ends with no interstitial. It is shown only when Main Menu is clicked, before
		// the menu loads.
		Holder.SendMessage("KillPig");
		Assert.DoesNotContain("interstitial", output.ToString());
		Click("Main Menu");
		Assert.Contains("interstitial YOUR_ADMOB_INTERSTITIAL_ID shown", output.ToString());
		Host.Run(1.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheTutorialTeachesEachStepRetriesFailuresThenLoadsLevel1()
	{
		Load("Tutorial");
		TutorialManager tutorial = Holder.GetComponent<TutorialManager>();
		// Restart rebuilds the tutorial, so the TutorialManager must be fetched again.
		Click("Restart");
		Host.Run(1.1f);
		Assert.NotSame(tutorial, Holder.GetComponent<TutorialManager>());
		tutorial = Holder.GetComponent<TutorialManager>();
		Assert.StartsWith("Welcome", Text("Instructions"));
		Click("Next");
		Assert.Equal(TutorialManager.ETutorialPhase.ID_MOVEMENT, tutorial.currentPhase);
		Click("Next");
		Host.Run(4);
		Assert.Equal(TutorialManager.ETutorialPhase.ID_DODGE_PIG, tutorial.currentPhase);

		var all = Emitter.lanes;
		// The lane chosen for each step decides the outcome. Lane 5 makes the pig hit the blade,
		// so the dodge step fails. Lane 0 lets it pass and moves on to the wolf. Lane 0 lets the
		// wolf escape, so that step fails, and lane 5 kills it.
		foreach (var (lane, phase) in new[] {
			(5, TutorialManager.ETutorialPhase.ID_DODGE_PIG_FAIL), (0, TutorialManager.ETutorialPhase.ID_KILL_WOLF),
			(0, TutorialManager.ETutorialPhase.ID_KILL_WOLF_FAIL), (5, TutorialManager.ETutorialPhase.ID_TRAP) }) {
			Lanes(lane);
			Click("Next");
			RunUntil(() => GameObject.Find("Tutorial Panel") != null, 10);
			Assert.Equal(phase, tutorial.currentPhase);
		}

		Emitter.lanes = all;
		// Holding a press at x 800 keeps the blade right, so both trap attempts fail without a
		// trap.
		Host.Press(800, 240);
		for (int i = 0; i < 2; i++) {
			Click("Next");
			RunUntil(() => GameObject.Find("Tutorial Panel") != null, 10);
			Assert.Equal(TutorialManager.ETutorialPhase.ID_TRAP_FAIL, tutorial.currentPhase);
		}
		Click("Next");
		Tap(350, 240);
		Tap(350, 240);
		Host.Press(800, 240);
		RunUntil(() => GameObject.Find("Tutorial Panel") != null, 10);
		Assert.StartsWith("Looks like you're ready", Text("Instructions"));
		Host.Release();
		// A kill after the final step leaves the closing text unchanged.
		Holder.SendMessage("SlayWolf");
		Assert.StartsWith("Looks like you're ready", Text("Instructions"));
		Click("Next");
		Host.Run(1.1f);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void DebugKeysDrainAndRestoreColoursAndEscapeToTheMenu()
	{
		Load("Tutorial");
		Material houses = Holder.GetComponent<VfxManager>().toonHouses;
		// D drains the houses' saturation to 0 within a second, and S restores it to 1.
		Host.Key(KeyCode.D);
		Host.Run(1);
		Assert.Equal(0, houses.GetFloat("_Saturation"));
		Host.Key(KeyCode.S);
		Host.Run(1);
		Assert.Equal(1, houses.GetFloat("_Saturation"));
		Host.Key(KeyCode.Escape);
		// Two frames: one handles Escape, the next performs the load.
		Host.Frame();
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
