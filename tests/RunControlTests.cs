/*
 * Checks the pause controllers of both game versions. The later-game tests cover buttons, keys and
 * the app losing focus, the run clock with its speed steps, zones and timed goals, music zones,
 * retry, gem banking, the finish screen and the hard reset. The earlier-game tests cover the play
 * and shop buttons, the music zones at 64 and 128 seconds and gem banking. RunScene's helpers give
 * unset fields fresh engine objects, make tagged objects holding one script, and wire whole
 * controllers to the scripts they find by field or tag. A test builds a controller, starts the run
 * with Play or a tapped play button, steps time, then checks controller fields, PlayerPrefs and
 * which GUI parts are enabled.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Plays the inspector's part for the run-control and sound tests: the "pause" controller
/// and the objects its fields and the scripts' tags name.</summary>
public abstract class RunScene : TestScene
{
	/// <summary>Fills the unset engine fields (GUI, textures, sounds, their arrays) as the inspector does.</summary>
	protected static T Fill<T>(T c) where T : Component
	{
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			object v = f.GetValue(c);
			// A field already holding a value or a non-empty array is kept; a null field or an
			// empty array is filled.
			if (v != null && !(v is Array && ((Array)v).Length == 0)) continue;
			// Arrays are filled by element type, and single fields by their own type.
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			Func<object> make = null;
			if (t == typeof(Texture)) make = () => new Texture2D(64, 64);
			else if (t == typeof(AudioClip)) make = () => new AudioClip { length = 30 };
			else if (t == typeof(Transform)) make = () => new GameObject(f.Name, typeof(Renderer), typeof(Camera)).transform;
			else if (t.Namespace == "UnityEngine" && typeof(Component).IsAssignableFrom(t))
				make = () => { var go = new GameObject(f.Name, t); if (go.guiTexture) go.guiTexture.texture = new Texture2D(64, 64); return go.GetComponent(t); };
			else if (t.IsValueType && f.FieldType.IsArray) make = () => Activator.CreateInstance(t);
			// Types with no maker here, such as strings and the game's own scripts, are left as
			// they are.
			if (make == null) continue;
			if (!f.FieldType.IsArray) { f.SetValue(c, make()); continue; }
			// Each filled array gets 16 elements, each one a separate new object.
			Array a = Array.CreateInstance(t, 16);
			for (int i = 0; i < a.Length; i++) a.SetValue(make(), i);
			f.SetValue(c, a);
		}
		return c;
	}

	/// <summary>A child of parent holding T, with the GUI and sound parts the scripts read; inset is its pixelInset.</summary>
	protected static T Child<T>(GameObject parent, string tag = "Untagged", float inset = 0) where T : Component
	{
		// Every child gets a GUI texture, text and sound, whatever T reads.
		var go = new GameObject(typeof(T).Name, typeof(GUITexture), typeof(GUIText), typeof(AudioSource), typeof(T));
		go.tag = tag;
		go.transform.parent = parent.transform;
		// The 40 x 40 inset starts at inset, inset, so a tap lands at inset + 20, and different
		// insets keep the buttons apart.
		go.guiTexture.pixelInset = new Rect(inset, inset, 40, 40);
		return Fill(go.GetComponent<T>());
	}

	/// <summary>Component T on a root object with the tag, its Start and Update left to the test.</summary>
	protected static T Held<T>(string tag, bool running = false) where T : Behaviour
	{
		T c = Fill((T)Make(tag, typeof(T), typeof(AudioSource), typeof(GUITexture)).GetComponent(typeof(T)));
		c.enabled = running;
		return c;
	}

	/// <summary>The later game's controller with the title, finish, goals, achievements, chunk loader,
	/// runner, camera and gem store it calls.</summary>
	protected static ActivatePauseTest Later()
	{
		GameObject pause = Make("pause", typeof(ActivatePauseTest), typeof(AudioSource));
		ActivatePauseTest apt = Fill(pause.GetComponent<ActivatePauseTest>());
		// The gem holder is a child tagged level.
		apt.gemHolder = Child<storeLevel>(pause, "level");
		quit view = Held<quit>("MainCamera");
		view.gameObject.AddComponent<Camera>();
		// The runner's mainCam is the quit script on the camera.
		Held<StatsTest>("Player").mainCam = view;
		Held<ChunkPartLoader>("chunk");
		apt.titleScreen = Held<TitleScreenController>("title");
		apt.titleScreen.credit = Held<CreditButton>("credit");
		apt.finishScreen = Held<FinishController>("finish");
		apt.finishScreen.cont = Held<VictoryNext>("next");
		// The finish screen points back at this controller.
		apt.finishScreen.global = apt;
		apt.achs = Held<Achievements>("achieve");
		apt.goals = Held<DynamicAchievements>("dynAch");
		// There are three goals, each worth one star. The # in the first description is replaced
		// by a number, which the pause-menu test reads as Run 0 m.
		apt.goals.achievementStars = new[] { 1, 1, 1 };
		apt.goals.achievDescs = new[] { "Run # m", "Fly", "Dig" };
		apt.goals.pausemenu = Child<PauseMenu>(pause);
		return apt;
	}

	/// <summary>The first frame, then a run started as TitleScreenController.Play does.</summary>
	protected static void Play(ActivatePauseTest apt)
	{
		Scene.Frame(0.02f);
		apt.gameObject.SendMessage("EnterGame");
		apt.gameObject.SendMessage("EndPause");
	}

	/// <summary>A finger lifted over the middle of the GUI texture, then one frame.</summary>
	protected static void Tap(Component button)
	{
		Rect r = button.guiTexture.pixelInset;
		// A single Ended touch at the middle of the inset, for example at (120, 120) for a button
		// with inset 100.
		Input.SetTouches(new Touch(TouchPhase.Ended, new Vector2(r.x + r.width / 2, r.y + r.height / 2)));
		Scene.Frame(0.02f);
	}
}

public class RunControlTests : RunScene
{
	[Fact]
	public void PauseButtonStopsTheRunAndResumeAndQuitButtonsAnswer()
	{
		ActivatePauseTest apt = Later();
		var pauseButton = Child<clickPause>(apt.gameObject, inset: 100);
		var resume = Child<clickResume>(apt.gameObject, inset: 300);
		var quitButton = Child<clickQuitToMenu>(apt.gameObject, inset: 500);
		var overlay = Child<PauseGame>(apt.gameObject);
		Play(apt);
		Scene.Run(1, 0.1f);
		Tap(pauseButton);
		Assert.True(apt.paused);
		Assert.True(overlay.guiTexture.enabled);
		Scene.Run(1, 0.1f);
		Tap(resume);
		Assert.False(apt.paused);
		Assert.False(overlay.guiTexture.enabled);
		// One second ran before the pause and one second passed while paused, yet the clock reads
		// about 1, so paused time is not counted.
		Assert.InRange(apt.time, 1, 1.2);
		Tap(pauseButton);
		Tap(quitButton);
		Assert.False(apt.ingame);
		Assert.False(pauseButton.guiTexture.enabled);
		Assert.False(apt.titleScreen.disabled);
		Assert.Empty(Debug.exceptions);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ClockCountsUnpausedPlayIntoSpeedStepsZonesAndTimedGoals()
	{
		ActivatePauseTest apt = Later();
		apt.goals.achievementTypes = new[] { 14, 204, 3 };
		var runner = (StatsTest)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(StatsTest));
		var chunks = (ChunkPartLoader)GameObject.FindGameObjectWithTag("chunk").GetComponent(typeof(ChunkPartLoader));
		Play(apt);
		Scene.Run(10, 0.1f);
		Input.SetKey(KeyCode.Space, true);
		Scene.Run(30, 0.1f);
		Input.SetKey(KeyCode.Space, false);
		Input.SetKey(KeyCode.P, true);
		Scene.Frame(0.1f);
		Input.SetKey(KeyCode.P, false);
		// After 40 seconds of frames the clock reads about 10: the 30 seconds with Space held
		// added nothing.
		Assert.InRange(apt.time, 10, 10.2);
		Scene.Run(21, 0.1f);
		Assert.Equal(2, apt.speed);
		Assert.Equal(0.2f, runner.speedPercent, 3);
		Assert.False(apt.zone1);
		Scene.Run(15, 0.1f);
		// Goal type 14 completes between these 15-second checks and type 204 only after 75 more
		// seconds, while the chunks' meteor chance steps from 2 to 3.
		Assert.Equal(2, chunks.metChance);
		Assert.False(apt.goals.achievementsComplete[0]);
		Scene.Run(15, 0.1f);
		Assert.True(apt.goals.achievementsComplete[0]);
		Scene.Run(45, 0.1f);
		Assert.Equal(3, chunks.metChance);
		Assert.False(apt.goals.achievementsComplete[1]);
		Scene.Run(75, 0.1f);
		Assert.True(apt.goals.achievementsComplete[1]);
		Assert.Equal(7, apt.speed);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void DesertActsOnceInZoneTwoAndRetryRestartsTheClockAndRearmsIt()
	{
		ActivatePauseTest apt = Later();
		var music = Child<musicTest>(apt.gameObject, "Music");
		music.stats = (StatsTest)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(StatsTest));
		var retry = Child<clickRetry>(apt.gameObject, inset: 100);
		Play(apt);
		apt.Desert();
		// Before zone two, Desert leaves the music in zone 1; after 46 seconds it moves it to zone
		// 2.
		Assert.Equal(1, music.zone);
		Scene.Run(46, 0.1f);
		apt.Desert();
		Assert.Equal(2, music.zone);
		music.StartZone1();
		// Desert acts only once per run: once the music is back in zone 1, a second call keeps it
		// there.
		apt.Desert();
		Assert.Equal(1, music.zone);
		apt.EndWorld();
		Assert.Equal(3, music.zone);
		Input.SetKey(KeyCode.Space, true);
		Scene.Frame(0.1f);
		Input.SetKey(KeyCode.Space, false);
		// Space for one frame, then retry, restarts the clock: 46 seconds later it reads about 46,
		// and Desert acts again.
		Tap(retry);
		Scene.Run(0.1f, 0.02f);
		Assert.Equal(1, music.zone);
		Scene.Run(46, 0.1f);
		Assert.InRange(apt.time, 45.9, 46.1);
		apt.Desert();
		Assert.Equal(2, music.zone);
		apt.EndWorld();
		Assert.Equal(3, music.zone);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void RunEndBanksTheGemsAndOpensTheFinishScreenWithTheRunTime()
	{
		PlayerPrefs.SetInt("gems", 100);
		ActivatePauseTest apt = Later();
		Play(apt);
		Scene.Run(20, 0.1f);
		// As the runner does on its death and as it leaves the game.
		apt.gameObject.SendMessage("ThisGems", 25f);
		apt.gameObject.SendMessage("AddGems", 25f);
		apt.gameObject.SendMessage("OutOfGame");
		Scene.Run(5, 0.1f);
		// The 100 stored gems plus this run's 25 give 125, both in PlayerPrefs and in the gem
		// holder.
		Assert.Equal(125, PlayerPrefs.GetInt("gems", 0));
		Assert.Equal(125, apt.gemHolder.gems);
		Assert.True(apt.finishScreen.finished);
		// The finish time is the 20 seconds of run, not the 25 seconds of frames.
		Assert.InRange(apt.finishScreen.fullTime, 19.9, 20.1);
		Assert.Equal(25, apt.finishScreen.fullScore);
		Assert.True(apt.titleScreen.disabled);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void LosingTheAppPausesTheRunAndShowsTheGoalsAndMuteButtons()
	{
		ActivatePauseTest apt = Later();
		var menu = (PauseMenu)apt.GetComponentInChildren(typeof(PauseMenu));
		var overlay = Child<PauseGameFont>(apt.gameObject);
		Play(apt);
		Scene.Run(1, 0.1f);
		Assert.False(menu.guiTexture.enabled);
		// Losing the app pauses the run and opens the pause menu with the goals, the stars and the
		// music and sound buttons, while hiding line.
		Scene.ApplicationPause(true);
		Assert.True(apt.paused);
		Assert.True(overlay.guiText.enabled);
		Assert.True(menu.guiTexture.enabled);
		Assert.True(menu.ach1Desc.enabled && menu.ach3Ico.enabled && menu.achStar[1].enabled);
		Assert.Equal("Run 0 m", menu.ach1Desc.text);
		Assert.True(menu.music.enabled && menu.sound.enabled);
		Assert.False(menu.line.enabled);
		// EndPause hides the menu parts again and shows line.
		apt.EndPause();
		Assert.False(menu.ach1Desc.enabled || menu.music.enabled || menu.guiTexture.enabled);
		Assert.True(menu.line.enabled);
	}

	[Fact]
	public void SplashPausesTheRunWithoutThePauseOverlayOrButtons()
	{
		ActivatePauseTest apt = Later();
		var overlay = Child<PauseGame>(apt.gameObject);
		var resume = Child<clickResume>(apt.gameObject);
		Child<TeleSplash>(apt.gameObject);
		Play(apt);
		// As the teleporter does.
		apt.gameObject.SendMessage("TelSplash");
		// A splash pauses the run without the overlay or the resume button and resumes by itself
		// within 2 seconds. A plain StartPause afterwards does show the overlay.
		Scene.Frame(0.1f);
		Assert.True(apt.paused);
		Assert.False(overlay.guiTexture.enabled || resume.guiTexture.enabled);
		Scene.Run(2, 0.1f);
		Assert.False(apt.paused);
		apt.StartPause();
		Assert.True(overlay.guiTexture.enabled);
	}

	[Fact]
	public void HardResetWipesGemsGoalsBestTimesAndPurchases()
	{
		PlayerPrefs.SetInt("gems", 500);
		PlayerPrefs.SetInt("boughtEvo3", 1);
		PlayerPrefs.SetInt("equipsEvo1", 2);
		PlayerPrefs.SetFloat("BestTime1", 90);
		PlayerPrefs.SetInt("level", 4);
		ActivatePauseTest apt = Later();
		Scene.Frame(0.02f);
		Assert.Equal(500, apt.totalgems);
		// As the title screen's settings do.
		apt.HardReset();
		Assert.Equal(0, apt.totalgems);
		Assert.Equal(0, PlayerPrefs.GetInt("gems", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("boughtEvo3", 1));
		// Equips are reset to 5 rather than 0, the level to 1, and the first goal becomes type
		// 400.
		Assert.Equal(5, PlayerPrefs.GetInt("equipsEvo1", 0));
		Assert.Equal(0, PlayerPrefs.GetFloat("BestTime1", 1));
		Assert.Equal(1, PlayerPrefs.GetInt("level", 0));
		Assert.Equal(400, apt.goals.achievementTypes[0]);
	}

	/// <summary>The earlier game's controller, with its victory panels, level store, achievements and runner.</summary>
	static ActivatePause Earlier()
	{
		GameObject pause = Make("pause", typeof(ActivatePause), typeof(AudioSource));
		ActivatePause ap = Fill(pause.GetComponent<ActivatePause>());
		// The victory panels are prefabs, and the run's end leaves a FinishScript copy among the
		// controller's children.
		ap.victoryTime = Scene.Prefab(new GameObject("time", typeof(GUITexture), typeof(FinishScript)));
		Fill(ap.victoryTime.GetComponent<FinishScript>());
		ap.victoryScore = Scene.Prefab(new GameObject("score", typeof(GUITexture), typeof(FinishScoreScript)));
		Fill(ap.victoryScore.GetComponent<FinishScoreScript>());
		Child<storeLevel>(pause, "level");
		Held<quit>("MainCamera").gameObject.AddComponent<Camera>();
		Held<Achievements>("achieve");
		Held<Stats>("Player");
		return ap;
	}

	[Fact]
	public void EarlierPlayButtonStartsTheRunWhoseZonesComeAt64And128Seconds()
	{
		ActivatePause ap = Earlier();
		var play = Child<clickPlay>(ap.gameObject, inset: 100);
		var bar = Child<UiBar>(ap.gameObject);
		var hud = Child<InGameTexture>(ap.gameObject);
		var menuButtons = Child<menubuttons>(ap.gameObject);
		var music = Child<music>(ap.gameObject, "Music");
		music.player = GameObject.FindGameObjectWithTag("Player").transform;
		Scene.Frame(0.02f);
		// Before any tap, the controller is paused with the menu and play button up and the bar
		// and HUD hidden.
		Assert.True(ap.paused && menuButtons.guiTexture.enabled && play.guiTexture.enabled);
		Assert.False(bar.guiTexture.enabled || hud.guiTexture.enabled);
		Tap(play);
		Assert.True(ap.ingame && bar.guiTexture.enabled && hud.guiTexture.enabled);
		Assert.False(ap.paused || menuButtons.guiTexture.enabled || play.guiTexture.enabled);
		Assert.Same(music.musicZone1[0], music.audio.clip);
		((Stats)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Stats))).hitTime = 2.5f;
		Scene.Frame(0.02f);
		Assert.Equal(0.5f, music.audio.volume, 3);
		// At 63 seconds the music is still in zone 1, by 65 it plays the zone-two clip, and by 129
		// it is in zone 3.
		Scene.Run(63, 0.1f);
		Assert.Equal(1, music.zone);
		Scene.Run(2, 0.1f);
		Assert.Same(music.musicZone2[0], music.audio.clip);
		Scene.Run(64, 0.1f);
		Assert.Equal(3, music.zone);
		ap.gameObject.SendMessage("OutOfGame");
		Scene.Frame(0.1f);
		var panel = (FinishScript)ap.GetComponentInChildren(typeof(FinishScript));
		// The panel's time is the 129 seconds of play.
		Assert.InRange(panel.time, 129, 129.2);
		Assert.False(bar.guiTexture.enabled);
		Assert.Empty(Debug.exceptions);
	}

	[Fact]
	public void EarlierShopBlocksThePlayButtonUntilClosedAndGemsAreBankedAndSpent()
	{
		ActivatePause ap = Earlier();
		var play = Child<clickPlay>(ap.gameObject, inset: 100);
		var shopButton = Child<clickShop>(ap.gameObject, inset: 300);
		shopButton.shop = Scene.Prefab(Make("shop", typeof(closeShop)));
		GameObject skin = Make("skin");
		Scene.Frame(0.02f);
		Tap(shopButton);
		GameObject shop = GameObject.FindGameObjectWithTag("shop");
		// While the shop is open, the play button does nothing.
		Tap(play);
		Assert.False(ap.ingame);
		shop.SendMessage("Remove");
		Scene.Frame(0.02f);
		// Remove takes away both the shop and the skin.
		Assert.True(skin == null && shop == null);
		Tap(play);
		Assert.True(ap.ingame);
		var runner = (Stats)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Stats));
		// As the runner does as it scores and leaves the game.
		ap.gameObject.SendMessage("ThisGems", 30f);
		ap.gameObject.SendMessage("AddGems", 30f);
		ap.gameObject.SendMessage("OutTimeScore");
		// OutTimeScore banks the 30 gems at once, and the score panel shows 30 after the next
		// frame.
		Assert.Equal(30, PlayerPrefs.GetInt("gems", 0));
		Scene.Frame(0.02f);
		Assert.Equal(30, ((FinishScoreScript)ap.GetComponentInChildren(typeof(FinishScoreScript))).score);
		ap.gameObject.SendMessage("RemoveGems", 12);
		Assert.Equal(18, PlayerPrefs.GetInt("gems", 0));
		// RemoveGems takes 12 from both the store and the runner's score: 30 - 12 = 18.
		Assert.Equal(18, runner.score);
		Assert.Empty(Debug.exceptions);
	}
}
