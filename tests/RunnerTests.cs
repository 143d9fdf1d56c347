/*
 * Builds the runner's scene for two generations of the game and drives it frame by frame to check
 * speed, hits, power-ups, steering and how a run ends. RunnerScene holds the builders: Later and
 * Earlier each create a pause root with the Player and a steering target under it, plus a skin
 * prefab made by Skin, and run one 0.02 s frame before returning. Earlier also sends EnterGame,
 * while after Later a test calls Play to start the run. The fields set by those builders are
 * shared with the helpers At, Hold, Shows and SkinAnimation, which read the runner's position and
 * the live skin found by its tag.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The runner as the main scene joins it: pause > Player (stats, steering, skin loader) > skin.</summary>
public abstract class RunnerScene : TestScene
{
	/// <summary>
	/// Null until Later or Earlier runs; cam, stats and mover are set only by the builder that uses
	/// them.
	/// </summary>
	protected GameObject pause, player, target, cam;
	protected StatsTest stats;
	protected flickMoveTest mover;


	/// <summary>A hidden part of a skin, tagged so a test can find it.</summary>
	protected static GameObject Part(Transform parent, string tag, params Type[] components)
	{
		GameObject go = Make(tag, components);
		// Parts start hidden, so Shows reads false for a part until the game enables its renderer.
		go.AddComponent(typeof(Renderer)).renderer.enabled = false;
		// Shows only counts tagged objects whose parent is the live skin, so the parent link is
		// what makes a part findable.
		go.transform.parent = parent;
		return go;
	}

	/// <summary>A skin prefab: its clips, its animation script and the parts that show what it wears.</summary>
	protected static GameObject Skin(Type script)
	{
		GameObject s = Make("skin", typeof(Animation), script, typeof(Cape));
		foreach (string clip in new[] { "Run", "Fly", "Slide" }) s.animation.AddClip(clip, 1, true);
		foreach (string clip in new[] { "Hurt", "Death", "Revive", "GetUp", "Hit", "Charge", "DieGetup", "Headbutt" }) s.animation.AddClip(clip, 0.5f);
		// Reflection lets one builder serve both script types. A script without a public field
		// named legspeed makes GetField return null, and the SetValue call then throws.
		script.GetField("legspeed").SetValue(s.GetComponent(script), 150);
		// Gives parts tagged evo0 to evo4, whose evo field matches the digit. Tests save an index
		// under equipsEvo0 or equipsEvo1 and then expect the part with that digit to show.
		for (int i = 0; i < 5; i++) Part(s.transform, "evo" + i, typeof(EvoEquip)).GetComponent<EvoEquip>().evo = i;
		// Each part is tagged with its type's name, so Shows("wingsout") or Shows("TeleItems")
		// finds it.
		foreach (Type t in new[] { typeof(wingsin), typeof(wingsout), typeof(HeavenLight), typeof(TeleItems) }) Part(s.transform, t.Name, t);
		// Two textures: the halo test expects mainTexture to switch to textures[1] while reviving
		// and back to textures[0] after.
		Part(s.transform, "changeColour", typeof(changeColour)).GetComponent<changeColour>().textures = new[] { new Texture(), new Texture() };
		return Scene.Prefab(s);
	}

	/// <summary>Whether the part with this tag on the live skin shows.</summary>
	protected static bool Shows(string tag)
	{
		Transform s = GameObject.FindGameObjectWithTag("skin").transform;
		// Throws if no skin is live or if no part with the tag hangs under it, so call it only
		// while a run has loaded its skin.
		return Array.Find(GameObject.FindGameObjectsWithTag(tag), p => p.transform.parent == s).renderer.enabled;
	}

	internal static GameObject Achieve()
	{
		Achievements achs = AchievementTests.MakeAchievements();
		achs.enabled = false;
		// Later wires the returned component into ActivatePauseTest.achs, where tests read the
		// completed flags. Earlier only creates it.
		return achs.gameObject;
	}

	/// <summary>The title screen, enough for the camera to unload it at its start.</summary>
	protected static void Title()
	{
		var t = Make("title", typeof(TitleScreenController)).GetComponent<TitleScreenController>();
		t.enabled = false;
		t.credit = new GameObject("credit", typeof(GUITexture), typeof(CreditButton)).GetComponent<CreditButton>();
		t.amb = t.unloadingSound = Sound();
		t.tap = new GameObject("tap", typeof(Renderer)).transform;
		// All of these fields share one GUITexture object, so a change to one shows in the others.
		t.shop = t.ach = t.settings = t.title = t.thatFuckingLine = new GameObject("gui", typeof(GUITexture)).guiTexture;
		t.cam = new GameObject("titlecam", typeof(Camera)).transform;
	}

	/// <summary>The later game's main scene around the runner, after its first frame.</summary>
	protected void Later()
	{
		// Player and target are parented under pause later on, so a BroadcastMessage sent from
		// pause (as with OutGame) reaches them.
		pause = Make("pause", typeof(ActivatePauseTest));
		Make("chunk", typeof(ChunkPartLoader)).GetComponent<ChunkPartLoader>().enabled = false;
		pause.GetComponent<ActivatePauseTest>().achs = Achieve().GetComponent<Achievements>();
		Make("level", typeof(storeLevel));
		var dyn = Make("dynAch", typeof(DynamicAchievements)).GetComponent<DynamicAchievements>();
		dyn.enabled = false;
		dyn.achievementTypes = new[] { 400, 400, 400 };
		dyn.achievementProgress = new float[3];
		// All three goals start marked complete, and the three arrays have the same length.
		dyn.achievementsComplete = new[] { true, true, true };
		pause.GetComponent<ActivatePauseTest>().goals = dyn;
		// Built before the final Scene.Frame, since the summary expects the camera to unload it
		// during that first frame.
		Title();
		cam = Make("MainCamera", typeof(Camera), typeof(quit));
		player = Make("Player", typeof(StatsTest), typeof(flickMoveTest), typeof(LoadSkinTest), typeof(SphereCollider), typeof(AudioSource));
		player.transform.parent = pause.transform;
		player.GetComponent<SphereCollider>().radius = 10;
		target = Make("target", typeof(moveTest));
		target.transform.parent = pause.transform;
		stats = player.GetComponent<StatsTest>();
		mover = player.GetComponent<flickMoveTest>();
		player.GetComponent<LoadSkinTest>().Skins = new[] { Skin(typeof(animationTest)) };
		stats.dynAch = dyn;
		stats.ambient = new GameObject("ambient", typeof(AudioSource), typeof(CaveAmbient)).GetComponent<CaveAmbient>();
		stats.lava = new GameObject("lava", typeof(Animation)).animation;
		// The five sound fields share the one object that Sound returns.
		stats.magSound = stats.shieldBreakSound = stats.shieldReviveSound = stats.reviveSound = stats.doomSound = Sound();
		mover.lava = stats.lava.transform;
		mover.leftWater = new GameObject("left", typeof(ParticleSystem)).transform;
		mover.rightWater = new GameObject("right", typeof(ParticleSystem)).transform;
		mover.riverSound = new GameObject("river", typeof(AudioSource), typeof(PlaySound));
		mover.teleSounds = new GameObject("tele");
		Part(player.transform, "wave", typeof(ParticleSystem), typeof(wave));
		// Every field is filled in before this single frame.
		Scene.Frame(0.02f);
	}

	/// <summary>As TitleScreenController.Play starts a run.</summary>
	protected void Play()
	{
		pause.SendMessage("EnterGame");
		pause.SendMessage("EndPause");
		// Tests that save equipsEvo0 or equipsEvo1 before Later expect the matching evo part on
		// the skin one frame after this sequence.
		player.SendMessage("EquipAll");
		player.SendMessage("LoadSkin");
	}

	/// <summary>The earlier game's scene around its runner, after its first frame: the waypoint knob steers.</summary>
	protected Stats Earlier(GameObject waypoint)
	{
		pause = Make("pause", typeof(ActivatePause));
		pause.GetComponent<ActivatePause>().victoryTime = Scene.Prefab(new GameObject("victory"));
		Make("level", typeof(storeLevel));
		Achieve();
		cam = Make("MainCamera", typeof(Camera));
		player = Make("Player", typeof(Stats), typeof(flickMove), typeof(SkinSpawner), typeof(SphereCollider), typeof(AudioSource));
		player.transform.parent = pause.transform;
		player.GetComponent<SkinSpawner>().Skins = new[] { Skin(typeof(animation)) };
		target = Make("target", typeof(move));
		// The runner steers by this knob. Its pixelInset decides which side the runner heads to.
		target.GetComponent<move>().waypoint = waypoint;
		target.transform.parent = pause.transform;
		// The wall ends the run once the runner is slow enough for it to catch up, as the knob
		// test checks after setting speed to 1.
		new GameObject("wall", typeof(defeat)).transform.parent = pause.transform;
		var play = new GameObject("play", typeof(GUITexture), typeof(clickPlay));
		play.GetComponent<clickPlay>().uptext = new Texture();
		play.transform.parent = pause.transform;
		Scene.Frame(0.02f);
		// As clickPlay.Play starts a run: its InGame equips the saved slots, loads the skin and unpauses.
		pause.SendMessage("EnterGame");
		return player.GetComponent<Stats>();
	}

	protected Vector3 At { get { return player.transform.position; } }

	protected static Animation SkinAnimation { get { return GameObject.FindGameObjectWithTag("skin").animation; } }

	/// <summary>A finger held on the steering strip (the bottom of the screen) at this share of its width.</summary>
	protected static void Hold(float share, float seconds)
	{
		// A y of 50 is inside the bottom strip. At share 0.75 the tests expect target x 60, and at
		// 0.25 they expect x -60.
		Input.mousePosition = new Vector3(Screen.width * share, 50, 0);
		// Steps of 0.02 s, about seconds/0.02 frames. Float accumulation can add one more frame.
		for (float t = 0; t < seconds; t += 0.02f)
		{
			Input.SetTouches(new Touch(TouchPhase.Moved, Input.mousePosition));
			Scene.Frame(0.02f);
		}
	}
}

public class RunnerTests : RunnerScene
{
	[Fact]
	public void RunnerSpeedsUpAndTwoQuickHitsEndTheRun()
	{
		Later();
		Play();
		Scene.Run(1, 0.02f);
		// After one second at 0.02 s frames the test expects a speed of 300 and the runner more
		// than 250 units past its start z.
		Assert.Equal(300, stats.speed);
		Assert.True(At.z > -55075 + 250);
		pause.SendMessage("StartPause");
		float z = At.z;
		Scene.Run(0.5f, 0.02f);
		// While paused, 25 frames pass with no change in z.
		Assert.Equal(z, At.z);
		pause.SendMessage("EndPause");
		// A 0.2 hit code: the first one plays Hurt and the run goes on, but a second one within
		// half a second ends it.
		player.SendMessage("UpSpeed", 0.2f);
		Scene.Run(0.5f, 0.02f);
		Assert.True(stats.game);
		Assert.True(SkinAnimation.IsPlaying("Hurt"));
		player.SendMessage("UpSpeed", 0.2f);
		Scene.Frame(0.02f);
		Assert.False(stats.game);
		// The run's end returns the runner to this start point and removes the skin.
		Assert.Equal(new Vector3(0, 0, -55075), At);
		Assert.Null(GameObject.FindGameObjectWithTag("skin"));
	}

	[Fact]
	public void ARunPastAMinuteEndedByTheHundredthDeathUnlocksBothAndSavesThem()
	{
		Later();
		Achievements achs = pause.GetComponent<ActivatePauseTest>().achs;
		// Progress is set before Play. The test expects this entry and entry 10 to complete at the
		// end of a run longer than 61 s, with both saved as 1 in PlayerPrefs and entry 11 left
		// incomplete.
		achs.achievementProgress[3] = 100;
		Play();
		// Steps of 0.05 s give 1220 frames instead of 3050 at 0.02 s.
		Scene.Run(61, 0.05f);
		player.SendMessage("UpSpeed", 0.2f);
		Scene.Run(0.5f, 0.02f);
		player.SendMessage("UpSpeed", 0.2f);
		Scene.Frame(0.02f);
		Assert.False(stats.game);
		Assert.True(achs.achievementsComplete[3] && achs.achievementsComplete[10] && !achs.achievementsComplete[11]);
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("achievementsComplete3", 0), PlayerPrefs.GetInt("achievementsComplete10", 0) });
	}

	[Fact]
	public void ShieldTakesAHitAndArmourRegrowsItButAFallStillHurts()
	{
		PlayerPrefs.SetInt("equipsEvo0", 2);
		Later();
		Play();
		Scene.Frame(0.02f);
		Assert.True(Shows("evo2"));
		player.SendMessage("UpSpeed", 0.2f);
		Scene.Frame(0.02f);
		Assert.False(Shows("evo2"));
		// The shield takes the hit: the evo2 part hides and hitTime stays 0. After 15 s the shield
		// and the part are back, yet a 0.15 hit code still ends the run at once.
		Assert.Equal(0, stats.hitTime);
		Scene.Run(15, 0.05f);
		Assert.True(stats.shield && Shows("evo2"));
		player.SendMessage("UpSpeed", 0.15f);
		Scene.Frame(0.02f);
		Assert.False(stats.game);
	}

	[Fact]
	public void HaloRevivesOnceInsteadOfDying()
	{
		PlayerPrefs.SetInt("equipsEvo0", 3);
		PlayerPrefs.SetInt("equipsEvo1", 4);
		Later();
		Play();
		Scene.Frame(0.02f);
		// Worn with wings, the halo unlocks its achievement as the run starts; the run's end saves it.
		Assert.True(pause.GetComponent<ActivatePauseTest>().achs.achievementsComplete[8]);
		// With evo3 and evo4 saved, a 0.25 hit sets revive instead of ending the run, hides evo4,
		// shows HeavenLight and swaps in textures[1].
		player.SendMessage("UpSpeed", 0.25f);
		Scene.Run(0.1f, 0.02f);
		Assert.True(stats.game && stats.revive);
		Assert.False(Shows("evo4"));
		Assert.True(Shows("HeavenLight"));
		Renderer look = GameObject.FindGameObjectWithTag("skin").GetComponentInChildren(typeof(changeColour)).renderer;
		Assert.Same(look.GetComponent<changeColour>().textures[1], look.material.mainTexture);
		Scene.Run(0.6f, 0.02f);
		float z = At.z;
		Scene.Run(0.2f, 0.02f);
		// Between 0.7 s and 0.9 s after the hit the runner stands still. By 1.4 s revive is over
		// and the runner moves again, so the next 0.25 hit ends the run.
		Assert.Equal(z, At.z);
		Scene.Run(0.5f, 0.02f);
		Assert.False(stats.revive);
		Assert.True(At.z > z);
		Assert.False(Shows("HeavenLight"));
		Assert.Same(look.GetComponent<changeColour>().textures[0], look.material.mainTexture);
		player.SendMessage("UpSpeed", 0.25f);
		Scene.Frame(0.02f);
		Assert.False(stats.game);
		Assert.Equal(1, PlayerPrefs.GetInt("achievementsComplete8", 0));
	}

	[Fact]
	public void WingsUnfoldAndGlideLongerThanAPlainJump()
	{
		Later();
		Play();
		player.SendMessage("Fly");
		Scene.Run(0.9f, 0.02f);
		// Without wings a Fly rises above 60 within 0.9 s and is back at y 0 by 2 s. After Wing,
		// the same Fly is still airborne at 2 s with wingsout showing, and has landed by 2.5 s.
		Assert.True(At.y > 60);
		Scene.Run(1.1f, 0.02f);
		Assert.False(stats.flying);
		Assert.Equal(0, At.y);
		player.SendMessage("Wing");
		player.SendMessage("Fly");
		Scene.Run(2, 0.02f);
		Assert.True(At.y > 0 && Shows("wingsout") && !Shows("wingsin"));
		Scene.Run(0.5f, 0.02f);
		Assert.True(!stats.flying && Shows("wingsin") && !Shows("wingsout"));
	}

	[Fact]
	public void SupermanHoversUntilAHitEndsIt()
	{
		Later();
		Play();
		player.SendMessage("Super");
		Scene.Run(3, 0.02f);
		float y = At.y;
		Assert.True(y > 60);
		Scene.Run(1, 0.02f);
		// The height holds for a full second once reached. A 0.25 hit then costs no hitTime,
		// clears superMan and the Cape flag, and the runner is down within 1.5 s.
		Assert.Equal(y, At.y);
		player.SendMessage("UpSpeed", 0.25f);
		Assert.Equal(0, stats.hitTime);
		Assert.False(stats.superMan || GameObject.FindGameObjectWithTag("skin").GetComponent<Cape>().cape);
		Scene.Run(1.5f, 0.02f);
		Assert.Equal(0, At.y);
	}

	[Fact]
	public void GrowsAgainOnceGrowthRunsOut()
	{
		Later();
		Play();
		for (int i = 0; i < 2; i++)
		{
			player.SendMessage("Grow");
			// Grow sets scale 3 and speedPercent 2. Both return to 1 after 5.1 s, and the loop
			// checks that a second Grow works the same way.
			Assert.Equal(3, player.transform.localScale.x);
			Assert.Equal(2, stats.speedPercent);
			Scene.Run(5.1f, 0.02f);
			Assert.Equal(1, player.transform.localScale.x);
			Assert.Equal(1, stats.speedPercent);
		}
		// A run that ends grown: the next one starts at normal size and keeps its speed cap.
		player.SendMessage("Grow");
		pause.BroadcastMessage("OutGame");
		Play();
		Assert.Equal(1, player.transform.localScale.x);
		Scene.Run(5.1f, 0.02f);
		Assert.Equal(1, stats.speedPercent);
		// Expects chargePercent 1.1 after the grown run ends and a new one starts.
		Assert.Equal(1.1f, stats.chargePercent);
	}

	[Fact]
	public void LavaSlowsAtOnceAndKillsInUnderASecond()
	{
		Later();
		Play();
		Scene.Run(0.5f, 0.02f);
		// Boxed once as a float zero and passed to every UpSpeed. The loop gives up after 50
		// frames (one second), so the run must end within that.
		object lava = 0f;
		player.SendMessage("UpSpeed", lava);
		Scene.Frame(0.02f);
		Assert.True(stats.speed < 130);
		for (int i = 0; i < 50 && stats.game; i++)
		{
			player.SendMessage("UpSpeed", lava);
			Scene.Frame(0.02f);
		}
		Assert.False(stats.game);
	}

	[Fact]
	public void EachSpeedStepRaisesTheCapAndWidensTheView()
	{
		Later();
		Play();
		Scene.Run(31, 0.05f);
		// After 31 s the cap is 1.2 and the view is wider than 65. One more second brings speed to
		// 360, which is 300 times 1.2.
		Assert.Equal(1.2f, stats.speedPercent, 4);
		Assert.True(cam.camera.fieldOfView > 65);
		Scene.Run(1, 0.05f);
		Assert.Equal(360, stats.speed, 1);
	}

	[Fact]
	public void TouchOnTheStripSteersTheRunnerWithinTheTrack()
	{
		Later();
		Play();
		Hold(0.75f, 1);
		// Holding at three quarters of the width puts the target at x 60, with the runner there
		// too and the target ahead of it.
		Assert.Equal(60, target.transform.position.x);
		Assert.Equal(60, At.x, 1);
		Assert.True(target.transform.position.z > At.z);
		// This touch is at mid-height, outside the strip, so the target stays put.
		Input.mousePosition = new Vector3(Screen.width * 0.1f, Screen.height * 0.5f, 0);
		Input.SetTouches(new Touch(TouchPhase.Moved, Input.mousePosition));
		Scene.Frame(0.02f);
		Assert.Equal(60, target.transform.position.x);
		player.SendMessage("EnterCave");
		// After EnterCave, holding the right edge for a second leaves x at 60, but after 6 more
		// seconds the runner is past 90.
		Hold(1, 1);
		Assert.Equal(60, At.x);
		Scene.Run(6, 0.05f);
		Assert.True(At.x > 90);
	}

	[Fact]
	public void RiverPushesTheRunnerAsideUntilItLeaves()
	{
		Later();
		Play();
		GameObject river = Make("riverleft", typeof(SphereCollider));
		river.collider.isTrigger = true;
		((SphereCollider)river.collider).radius = 100;
		// A trigger of radius 100 set 150 ahead, so the runner enters it within half a second. The
		// push of -1 moves it left and starts rightWater; both stop a second later.
		river.transform.position = At + new Vector3(0, 0, 150);
		Scene.Run(0.5f, 0.02f);
		Assert.Equal(-1, mover.push);
		Assert.True(At.x < -20 && mover.rightWater.particleSystem.isPlaying);
		Scene.Run(1, 0.02f);
		Assert.Equal(0, mover.push);
		Assert.False(mover.rightWater.particleSystem.isPlaying);
	}

	[Fact]
	public void TeleportJumpsStraightToTheTargetLaneUntilAHit()
	{
		Later();
		Play();
		Scene.Run(0.3f, 0.02f);
		player.SendMessage("Teleport");
		Assert.True(Shows("TeleItems"));
		Hold(0.25f, 0.1f);
		// While teleporting, a tenth of a second on the left quarter is enough to reach x -60.
		Assert.Equal(-60, At.x);
		// At the edge, past 60, the runner jumps once and then stays.
		Hold(1, 0.5f);
		Scene.Run(1, 0.02f);
		Assert.True(At.x > 60 && mover.teleportTime > 1);
		player.SendMessage("UpSpeed", 0.25f);
		// A 0.25 hit ends the teleport and hides TeleItems without adding hitTime.
		Assert.False(stats.teleporting || mover.teleport || Shows("TeleItems"));
		Assert.Equal(0, stats.hitTime);
	}

	[Fact]
	public void EarlierRunnerFollowsTheKnobUntilTheDefeatWallCatchesIt()
	{
		var knob = new GameObject("waypoint", typeof(GUITexture));
		// The knob sits at the right screen edge, and the runner settles at x 60.
		knob.guiTexture.pixelInset = new Rect(Screen.width - 40, 0, 40, 40);
		Stats runner = Earlier(knob);
		Scene.Run(1, 0.02f);
		Assert.Equal(60, At.x);
		Assert.True(At.z > 200);
		runner.speed = 1;
		Scene.Run(3, 0.02f);
		Assert.False(runner.game);
		// The earlier game returns the runner to (0, 0, -75) and removes the skin.
		Assert.Equal(new Vector3(0, 0, -75), At);
		Assert.Null(GameObject.FindGameObjectWithTag("skin"));
	}

	[Fact]
	public void EarlierHitCodesBreakTheShieldThenHitAndSlowByTheSavedCharactersWeight()
	{
		PlayerPrefs.SetInt("equipsEvo0", 2);
		PlayerPrefs.SetInt("character", 2);
		Stats runner = Earlier(new GameObject("waypoint", typeof(GUITexture)));
		Scene.Frame(0.02f);
		Assert.True(Shows("evo2"));
		player.SendMessage("UpSpeed", 0.25f);
		Assert.False(runner.shield || Shows("evo2"));
		Assert.Equal(0, runner.hitTime);
		player.SendMessage("UpSpeed", 0.25f);
		Scene.Frame(0.02f);
		Assert.True(SkinAnimation.IsPlaying("Hit"));
		// With character 2 saved, the second 0.25 code plays Hit with speed 150 and hitTime 4.
		// Codes 0.8 and 1.2 then scale speed by 0.95 and 1.2, giving 142.5 and then 171.
		Assert.Equal(150, runner.speed);
		Assert.Equal(4, runner.hitTime, 1);
		player.SendMessage("UpSpeed", 0.8f);
		Assert.Equal(150 * 0.95f, runner.speed, 1);
		player.SendMessage("UpSpeed", 1.2f);
		Assert.Equal(150 * 0.95f * 1.2f, runner.speed, 1);
		Scene.Run(1, 0.02f);
		player.SendMessage("Fly");
		player.SendMessage("UpSpeed", 0.25f);
		// While flying, a 0.25 code keeps the run going and leaves hitTime below 4.
		Assert.True(runner.game && runner.hitTime < 4);
	}
}
