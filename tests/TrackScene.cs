using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The later game's run, as the main scene joins it: the pause object with the runner
/// under it, and the objects the scripts look up by tag.</summary>
public abstract class TrackScene : TestScene
{
	protected GameObject pause, player;
	protected StatsTest stats;
	protected quit cam;
	protected DynamicAchievements dyn;

	protected TrackScene()
	{
		pause = Make("pause", typeof(ActivatePauseTest), typeof(AudioSource));
		// Goals are another job: their slots are set here, and the counts they get are read.
		dyn = Make("dynAch", typeof(DynamicAchievements), typeof(AudioSource)).GetComponent<DynamicAchievements>();
		dyn.enabled = false;
		dyn.achievementTypes = new int[3];
		dyn.achievementProgress = new float[3];
		dyn.achievementsComplete = new bool[3];
		dyn.achievementStars = new int[3];
		dyn.achievDescs = new string[3];
		pause.GetComponent<ActivatePauseTest>().goals = dyn;
		Make("target");
		Make("chunk", typeof(ChunkPartLoader)).GetComponent<ChunkPartLoader>().enabled = false;
		cam = Stage();
		var ach = Make("achieve", typeof(Achievements)).GetComponent<Achievements>();
		ach.enabled = false;
		ach.achievementsComplete = Enumerable.Repeat(true, 15).ToArray();
		GameObject skin = GameObject.FindGameObjectWithTag("skin");
		player = Make("Player", typeof(StatsTest), typeof(flickMoveTest), typeof(SphereCollider), typeof(AudioSource), typeof(CaveAmbient));
		player.transform.parent = pause.transform;
		player.GetComponent<SphereCollider>().radius = 10;
		stats = player.GetComponent<StatsTest>();
		stats.dynAch = dyn;
		dyn.stats = stats;
		stats.ambient = player.GetComponent<CaveAmbient>();
		stats.lava = skin.animation;
		stats.magSound = stats.doomSound = stats.reviveSound = player.audio;
		var move = player.GetComponent<flickMoveTest>();
		move.lava = new GameObject("lava").transform;
		move.leftWater = move.rightWater = new GameObject("water", typeof(ParticleSystem)).transform;
	}

	/// <summary>What both games' runners look up: the level, the skin and the camera. Camera
	/// moves are another job: its receiver takes the shakes and counts them in horMag.</summary>
	public static quit Stage()
	{
		Make("level", typeof(storeLevel));
		Make("points");
		GameObject skin = Make("skin", typeof(Animation));
		foreach (string clip in new[] { "Run", "Hurt", "Revive", "Fly", "Death", "GetUp", "Slide", "Charge", "Hit" })
			skin.animation.AddClip(clip, 0.5f, clip == "Run");
		quit cam = Make("MainCamera", typeof(Camera), typeof(quit)).GetComponent<quit>();
		cam.enabled = false;
		return cam;
	}

	/// <summary>Starts a run as the title screen does, after the first frame.</summary>
	protected void Play()
	{
		Scene.Frame(0.02f);
		pause.SendMessage("EnterGame");
	}

	public static void NoExceptions()
	{
		Assert.True(Debug.exceptions.Count == 0, string.Join("\n", Debug.exceptions));
	}

	public static GameObject Prefab(params Type[] components)
	{
		return Scene.Prefab(new GameObject("prefab", components));
	}

	/// <summary>A scene object under the pause object, with a trigger sphere of the given radius.</summary>
	protected GameObject Trigger(string tag, float radius, params Type[] components)
	{
		GameObject go = Make(tag, components.Prepend(typeof(SphereCollider)).ToArray());
		go.transform.parent = pause.transform;
		go.collider.isTrigger = true;
		go.GetComponent<SphereCollider>().radius = radius;
		return go;
	}
}

/// <summary>The earlier game's runner (Stats) under its pause object (ActivatePause).</summary>
public abstract class EarlierScene : TestScene
{
	protected GameObject pause;
	protected Stats runner;
	protected quit cam;

	protected EarlierScene()
	{
		pause = Make("pause", typeof(ActivatePause));
		cam = TrackScene.Stage();
		runner = Make("Player", typeof(Stats), typeof(SphereCollider), typeof(AudioSource)).GetComponent<Stats>();
		runner.transform.parent = pause.transform;
	}

	/// <summary>Something the runner meets where it stands, with the Animation and sound its script plays.</summary>
	protected GameObject Meet(Type script)
	{
		GameObject go = Make(script.Name, script, typeof(SphereCollider), typeof(Animation), typeof(AudioSource));
		go.collider.isTrigger = true;
		go.GetComponent<SphereCollider>().radius = 20;
		go.animation.AddClip("Hit", 0.5f);
		go.transform.parent = pause.transform;
		return go;
	}
}
