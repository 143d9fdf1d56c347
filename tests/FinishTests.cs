/*
 * Runs the end-of-run screens in two setups. In the earlier one, the pause object brings up a time
 * panel and then a gem panel from prefabs. In the later one, a FinishController, or the panel
 * scripts it stands for, shows the time, the gems and the goal stars. Helpers build each scene by
 * hand and fill blank inspector fields with placeholders through reflection. They end a run with
 * the messages the game sends and read counters back from digit textures. PlayerPrefs carries best
 * times and scores between the steps.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FinishTests : TestScene
{
	/// <summary>
	/// Ten textures standing for the digits 0 to 9 by index. Panels are given these, and Shown
	/// reads numbers back by looking each texture up here.
	/// </summary>
	internal static readonly Texture[] digits = Array.ConvertAll(new int[10], i => (Texture)new Texture2D(64, 64));

	internal static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>What the inspector holds: each unset art, sound, GUI or object field (and array slot) gets a blank one.</summary>
	internal static T Fill<T>(T script) where T : MonoBehaviour
	{
		// Each public field is treated as a list of slots: an array as itself, and a single field
		// as a one-element array. Null arrays are skipped, and slots that already hold a value are
		// kept.
		foreach (FieldInfo f in script.GetType().GetFields())
		{
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			var slots = f.FieldType.IsArray ? (Array)f.GetValue(script) : new[] { f.GetValue(script) };
			for (int i = 0; slots != null && i < slots.Length; i++)
			{
				object v = slots.GetValue(i);
				if (v != null) continue;
				// Textures and materials get new blanks. The next test takes GameObject or any
				// UnityEngine component type, because && binds tighter than ||, so the project's
				// own scripts fall through to continue.
				if (typeof(Texture).IsAssignableFrom(t)) v = new Texture2D(64, 64);
				else if (t == typeof(Material)) v = new Material();
				else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && t.Namespace == "UnityEngine")
				{
					// The child is named after the field and slot, such as high0. It already
					// carries the GUI texture, sound, renderer and particles a field may want; any
					// other component type is added.
					GameObject go = Child(script.gameObject, f.Name + i, typeof(GUITexture), typeof(AudioSource), typeof(Renderer), typeof(ParticleSystem));
					go.guiTexture.texture = new Texture2D(64, 64);
					go.audio.clip = new AudioClip { length = 1 };
					v = t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : go.GetComponent(t) ?? go.AddComponent(t);
				}
				else continue;
				if (f.FieldType.IsArray) slots.SetValue(v, i); else f.SetValue(script, v);
			}
		}
		return script;
	}

	/// <summary>A finish panel of the given script under the pause object: digits, sounds, a close button.</summary>
	static dynamic Panel(GameObject pause, Type type, int places)
	{
		GameObject go = Child(pause, type.Name, typeof(GUITexture), type);
		dynamic p = go.GetComponent(type);
		p.textures = digits;
		// A script with a times field is built as a time panel: a times digit row, three best
		// times with three SetTime rows, and a hidden high mark. Any other script gets a nums
		// digit row.
		if (type.GetField("times") != null)
		{
			p.times = new GameObject[places];
			p.besttimes = new float[3];
			p.displayTimes = new GameObject[3];
			p.high = Child(go, "high", typeof(GUITexture));
			p.high.guiTexture.enabled = false;
			for (int i = 0; i < 3; i++)
			{
				var best = Child(go, "best" + i, typeof(GUITexture), typeof(SetTime)).GetComponent<SetTime>();
				best.times = new GameObject[4];
				best.textures = digits;
				p.displayTimes[i] = Fill(best).gameObject;
			}
		}
		else p.nums = new GameObject[places];
		// The close button covers x 200..300 and y 0..100, where Tap(250) lands.
		Child(go, "close", typeof(GUITexture), typeof(clickClose)).guiTexture.pixelInset = new Rect(200, 0, 100, 100);
		return p;
	}

	internal static int Shown(GameObject[] nums)
	{
		int v = 0;
		// The last slot is the most significant digit. For slots showing 5, 4, 3, 0 the loop gives
		// 0, 3, 34, 345. A texture not found among the digits counts as 0.
		for (int i = nums.Length - 1; i >= 0; i--) v = v * 10 + Math.Max(0, Array.IndexOf(digits, nums[i].guiTexture.texture));
		return v;
	}

	/// <summary>A tap released where it began, by touch as on the phone.</summary>
	static void Tap(float x)
	{
		var at = new Vector2(x, 50);
		Input.mousePosition = at;
		Input.SetTouches(new Touch(TouchPhase.Began, at));
		Scene.Frame(0.02f);
		Input.SetTouches(new Touch(TouchPhase.Ended, at));
		Scene.Frame(0.02f);
	}

	static string Faults()
	{
		return string.Join("\n", Debug.exceptions);
	}

	/// <summary>The earlier game: the pause object, the defeat overlay under it, the finish panels as prefabs.</summary>
	static ActivatePause EarlierScene()
	{
		// Camera, runner and achievements exist but are switched off, so only the pause object and
		// the panels act.
		Make("MainCamera", typeof(Camera), typeof(quit)).GetComponent<quit>().enabled = false;
		Make("Player", typeof(Stats)).GetComponent<Stats>().enabled = false;
		Make("level", typeof(storeLevel));
		var achs = Make("achieve", typeof(Achievements)).GetComponent<Achievements>();
		achs.enabled = false;
		achs.achievementsComplete = new bool[15];
		achs.achievementProgress = new float[15];
		var pause = Make("pause", typeof(ActivatePause)).GetComponent<ActivatePause>();
		var defeat = Child(pause.gameObject, "defeat", typeof(GUITexture), typeof(defeatGui)).GetComponent<defeatGui>();
		defeat.texts = new Texture[9];
		Fill(defeat);
		// The panels are built under a holder object, then made into prefabs that turn up under
		// the pause object when the run ends. Their intro arrays are sized first so Fill gives
		// each slot a texture.
		var prefabs = new GameObject("prefabs");
		dynamic time = Panel(prefabs, typeof(FinishScript), 4);
		time.intro = new Texture[4];
		dynamic score = Panel(prefabs, typeof(FinishScoreScript), 5);
		score.intro = new Texture[5];
		pause.victoryTime = Scene.Prefab(Fill(time).gameObject);
		pause.victoryScore = Scene.Prefab(Fill(score).gameObject);
		return pause;
	}

	/// <summary>As the runner's death ends a run after the given seconds with 345 gems.</summary>
	static void Play(MonoBehaviour pause, float seconds)
	{
		Scene.Frame(0.02f);
		// As TitleScreenController.Play (clickPlay earlier) starts a run.
		pause.SendMessage("EnterGame");
		pause.SendMessage("EndPause");
		Scene.Run(seconds, 0.05f);
		// As StatsTest (Stats earlier) does when the runner dies.
		pause.SendMessage("ThisGems", 345);
		pause.SendMessage("OutOfGame");
	}

	[Fact]
	public void EarlierFinishRanksTheTimeThenCountsTheGemsAndCloses()
	{
		PlayerPrefs.SetFloat("BestTime1", 100);
		ActivatePause pause = EarlierScene();
		// The victory score panel carries the high score, which reads the run's saved score.
		pause.victoryScore.tag = "score";
		pause.victoryScore.AddComponent(typeof(highScoreScript));
		var victory = (VictoryScore)Child(pause.victoryScore, "victory", typeof(VictoryScore)).GetComponent(typeof(VictoryScore));
		victory.textures = digits;
		victory.nums = new GameObject[7];
		Fill(victory);
		// A 75-second run against a saved best of 100. The panel shows 115 (1:15 without the
		// colon), the run ranks second, and so the high mark stays off.
		Play(pause, 75);
		Scene.Run(8, 0.05f);
		var time = (FinishScript)pause.GetComponentInChildren(typeof(FinishScript));
		Assert.Equal(115, Shown(time.times));
		Assert.Equal(new float[] { 100, 75, 0 }, time.besttimes);
		Assert.Equal(115, Shown(time.displayTimes[1].GetComponent<SetTime>().times));
		Assert.False(time.high.guiTexture.enabled);
		// Closing the time panel brings the gem panel, which counts to 345 and saves that as the
		// high score. A second tap closes this panel too.
		Tap(250);
		Scene.Run(8, 0.05f);
		var score = (FinishScoreScript)pause.GetComponentInChildren(typeof(FinishScoreScript));
		Assert.Null(pause.GetComponentInChildren(typeof(FinishScript)));
		Assert.Equal(345, Shown(score.nums));
		victory = (VictoryScore)pause.GetComponentInChildren(typeof(VictoryScore));
		Assert.Equal(345, Shown(victory.nums));
		Assert.Equal(345, PlayerPrefs.GetInt("HighScore", 0));
		Tap(250);
		Assert.Null(pause.GetComponentInChildren(typeof(FinishScoreScript)));
		Assert.Equal("", Faults());
	}

	/// <summary>The later game: the pause object with the finish screen (or the panels and overlays), the pause menu; goals; title.</summary>
	static ActivatePauseTest LaterScene(bool panels)
	{
		GameObject cam = Make("MainCamera", typeof(Camera));
		Make("Player", typeof(StatsTest)).GetComponent<StatsTest>().enabled = false;
		Make("chunk", typeof(ChunkPartLoader)).GetComponent<ChunkPartLoader>().enabled = false;
		var goals = Make("dynAch", typeof(DynamicAchievements)).GetComponent<DynamicAchievements>();
		goals.enabled = false;
		// The goals hold types 400, 1 and 12 with 1, 2 and 3 stars at level 1.
		goals.achievementTypes = new[] { 400, 1, 12 };
		goals.achievementProgress = new float[3];
		goals.achievementsComplete = new bool[3];
		goals.achievementStars = new[] { 1, 2, 3 };
		goals.achievDescs = new[] { "a", "b", "c" };
		goals.levelRequirements = new[] { 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
		goals.level = 1;
		var title = Make("title", typeof(TitleScreenController)).GetComponent<TitleScreenController>();
		title.enabled = false;
		title.cam = cam.transform;
		title.credit = Child(title.gameObject, "credit", typeof(GUITexture), typeof(CreditButton)).GetComponent<CreditButton>();
		Fill(title);

		var pause = Make("pause", typeof(ActivatePauseTest)).GetComponent<ActivatePauseTest>();
		pause.titleScreen = title;
		pause.achs = RunnerScene.Achieve().GetComponent<Achievements>();
		pause.goals = goals;
		pause.gemHolder = Make("level", typeof(storeLevel)).GetComponent<storeLevel>();
		var menu = Child(pause.gameObject, "menu", typeof(GUITexture), typeof(PauseMenu)).GetComponent<PauseMenu>();
		// Arrays that the menu and finish screen index are sized before Fill, so every slot gets a
		// placeholder.
		menu.achIcos = new Texture[10];
		menu.achStar = new GUITexture[3];
		menu.stars = new Texture[3];
		menu.backs = new GUITexture[3];
		menu.evos = new Texture[6];
		menu.fadeEnabled = new bool[3];
		menu.fadeDown = new bool[3];
		menu.fadeVal = new float[3];
		Fill(menu);
		var finish = Child(pause.gameObject, "finish", typeof(FinishController)).GetComponent<FinishController>();
		finish.global = pause;
		finish.dyn = goals;
		finish.achs = menu;
		finish.cont = Child(pause.gameObject, "next", typeof(GUITexture), typeof(VictoryNext)).GetComponent<VictoryNext>();
		finish.cont.controller = finish;
		// The next button covers 0..100 on both axes, where Tap(50) lands.
		finish.cont.guiTexture.pixelInset = new Rect(0, 0, 100, 100);
		finish.besttimes = new float[5];
		finish.displayTimes = new GUIText[5];
		finish.aniStars = new Transform[3];
		finish.done = new bool[3];
		finish.wereDone = new bool[3];
		finish.slideinPlayed = new bool[3];
		finish.slideoutPlayed = new bool[3];
		finish.slideinSound = new AudioSource[3];
		finish.slideoutSound = new AudioSource[3];
		finish.doneStar = Scene.Prefab(new GameObject("star", typeof(Renderer)));
		// Fill returns the controller, so its filled chest animation gets a 0.5-second Open clip
		// and a 1-second Fill clip.
		Fill(finish).chest.AddClip("Open", 0.5f);
		finish.chest.AddClip("Fill", 1);
		pause.finishScreen = finish;
		if (!panels) return pause;
		// The panels that FinishController stands for; they share its saved best times, so a scene holds one or the other.
		var defeat = Child(pause.gameObject, "defeat", typeof(GUITexture), typeof(defeatGuiTest)).GetComponent<defeatGuiTest>();
		defeat.texts = new Texture[9];
		Fill(defeat);
		Child(pause.gameObject, "shadow", typeof(GUITexture), typeof(AudioSource), typeof(defeatGuiShadowTest));
		dynamic score = Panel(pause.gameObject, typeof(FinishScoreScriptTest), 5);
		dynamic time = Panel(pause.gameObject, typeof(FinishScriptTest), 4);
		time.score = Fill(score).gameObject;
		Fill(time);
		return pause;
	}

	[Fact]
	public void LaterFinishShowsTimeThenGemsThenReturnsToTheTitle()
	{
		// Saved bests of 60, 50, 20, 15 and 10 seconds. A 25-second run goes in third and pushes
		// 10 off the five-place list.
		for (int i = 0; i < 5; i++) PlayerPrefs.SetFloat("BestTime" + (i + 1), new[] { 60, 50, 20, 15, 10 }[i]);
		ActivatePauseTest pause = LaterScene(false);
		FinishController finish = pause.finishScreen;
		Play(pause, 25);
		Scene.Run(3, 0.05f);
		Assert.Equal("0:25", finish.timeGUI.text);
		Assert.Equal("1:00 0:50 0:25 0:20 0:15", string.Join(" ", Array.ConvertAll(finish.displayTimes, t => t.text)));
		Assert.Equal(20, finish.bestParticle.particleSystem.particleCount);
		// The next button moves on to the gems and saves the new list, so BestTime3 holds 25.
		Tap(50);
		Scene.Run(4, 0.05f);
		Assert.Equal("345", finish.scoreGUI.text);
		Assert.False(finish.timeGUI.enabled);
		Assert.Equal(25, PlayerPrefs.GetFloat("BestTime3", 0), 1);
		// A tap away from the button moves nothing on.
		Tap(500);
		Assert.True(finish.score && finish.finished);
		// The finished flag stays set until this tap on the button, which also brings the title
		// back.
		Tap(50);
		Assert.False(finish.finished);
		Assert.False(pause.titleScreen.disabled);
		Assert.Equal("", Faults());
	}

	[Fact]
	public void LaterPanelsFallAfterTheDefeatOverlayAndHandOverToTheGemsThenClose()
	{
		ActivatePauseTest pause = LaterScene(true);
		var time = (FinishScriptTest)pause.GetComponentInChildren(typeof(FinishScriptTest));
		var score = (FinishScoreScriptTest)pause.GetComponentInChildren(typeof(FinishScoreScriptTest));
		var defeat = (defeatGuiTest)pause.GetComponentInChildren(typeof(defeatGuiTest));
		Play(pause, 25);
		Scene.Run(6, 0.05f);
		// With no saved bests, the 25-second time counts up and takes first place.
		Assert.True(time.inPlace && time.countDownComplete);
		Assert.Equal(25, Shown(time.times));
		Assert.Equal(25, time.besttimes[0], 1);
		Assert.True(((clickClose)time.GetComponentInChildren(typeof(clickClose))).appear);
		Assert.Equal(-35, Camera.main.transform.position.z);
		// Closing the time panel hands over to the gem panel. Closing that one also hides the
		// defeat overlay, which is turned on here by hand.
		Tap(250);
		Assert.False(time.guiTexture.enabled || time.start);
		Assert.True(score.go);
		Scene.Run(5, 0.05f);
		Assert.True(score.inPlace && score.finished);
		Assert.Equal(345, Shown(score.nums));
		defeat.guiTexture.enabled = true;
		Tap(250);
		Assert.False(score.go || score.guiTexture.enabled || defeat.guiTexture.enabled);
		Assert.Equal("", Faults());
	}

	[Fact]
	public void CompletedGoalsSendTheirStarsToTheLevelBarWhichLevelsUp()
	{
		ActivatePauseTest pause = LaterScene(false);
		FinishController finish = pause.finishScreen;
		DynamicAchievements goals = finish.dyn;
		// Slot 0 done with 2 stars on top of 2 level points gives 4 against the 3 needed. That
		// makes level 2 with 1 point left, shown as one full star of three.
		goals.achievementsComplete[0] = true;
		goals.achievementStars[0] = 2;
		goals.levelProgress = 2;
		Play(pause, 5);
		Scene.Run(2, 0.05f);
		// The taps pass the time and gem screens. The star screen then levels up, rerolls the done
		// goal and saves the level.
		Tap(50);
		Scene.Run(3, 0.05f);
		Tap(50);
		Scene.Run(8, 0.05f);
		Assert.Equal(new[] { 2, 1 }, new[] { goals.level, goals.levelProgress });
		Assert.Equal("2", finish.achLevel3D.text);
		Assert.True(finish.levelFlash.particleSystem.isPlaying);
		Assert.Equal(3, finish.bottomStars.Count);
		Assert.Same(finish.fullStar, finish.bottomStars[0].renderer.material);
		Assert.Same(finish.emptyStar, finish.bottomStars[1].renderer.material);
		Assert.False(goals.achievementsComplete[0]);
		Assert.NotEqual(400, goals.achievementTypes[0]);
		Assert.Equal(2, PlayerPrefs.GetInt("level", 0));
		Tap(50);
		Assert.False(finish.finished || pause.titleScreen.disabled);
		Assert.Equal("", Faults());
	}

	[Fact]
	public void ANewLongestTimeTakesFirstPlaceWithTheHighMarkAndIsSaved()
	{
		PlayerPrefs.SetFloat("BestTime1", 100);
		PlayerPrefs.SetFloat("BestTime2", 50);
		// A lone time panel under a new pause object, with saved bests of 100 and 50.
		dynamic time = Panel(new GameObject("pause"), typeof(FinishScript), 4);
		time.intro = new Texture[4];
		FinishScript panel = Fill(time);
		Scene.Frame(0.02f);
		// As ActivatePause hands on its time, and the defeat overlay starts the panel.
		panel.SendMessage("SetTime", 754.0);
		panel.SendMessage("GoTime");
		Scene.Run(6, 0.05f);
		Assert.Equal(new float[] { 754, 100, 50 }, panel.besttimes);
		Assert.True(panel.high.guiTexture.enabled);
		Assert.Equal(1234, Shown(panel.times));
		Assert.Equal(140, Shown(panel.displayTimes[1].GetComponent<SetTime>().times));
		Assert.Equal(754, PlayerPrefs.GetFloat("BestTime1", 0));
	}
}
