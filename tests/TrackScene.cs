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
		pause.GetComponent<ActivatePauseTest>().achs = ach;
		player = Make("Player", typeof(StatsTest), typeof(flickMoveTest), typeof(SphereCollider), typeof(AudioSource), typeof(CaveAmbient));
		player.transform.parent = pause.transform;
		player.GetComponent<SphereCollider>().radius = 10;
		stats = player.GetComponent<StatsTest>();
		stats.dynAch = dyn;
		dyn.stats = stats;
		stats.ambient = player.GetComponent<CaveAmbient>();
		stats.lava = GameObject.FindGameObjectWithTag("skin").animation;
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
		foreach (string clip in new[] { "Run", "Hurt", "Revive", "Fly", "Death", "GetUp", "Slide", "Charge", "Hit", "Headbutt", "DieGetup" })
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
		pause.SendMessage("EndPause");
	}

	/// <summary>A meteor's landed rock: dangerous once down, in the zone's material.</summary>
	protected static GameObject Impact()
	{
		GameObject impact = Prefab(typeof(Renderer), typeof(ZoneMaterial), typeof(hitObject), typeof(MeteorImpact), typeof(AudioSource));
		impact.GetComponent<ZoneMaterial>().zoneMat = new[] { new Material(), new Material(), new Material(), new Material() };
		impact.GetComponent<MeteorImpact>().zone = impact.GetComponent<ZoneMaterial>();
		impact.GetComponent<MeteorImpact>().particles = new Transform[0];
		impact.GetComponent<MeteorImpact>().danger = true;
		return impact;
	}

	/// <summary>The superman shower of four meteors.</summary>
	protected static MeteorControl Shower()
	{
		var shower = Make("shower", typeof(MeteorControl), typeof(AudioSource)).GetComponent<MeteorControl>();
		shower.roidTails = new MeteorTail[4];
		shower.roidImpacts = new MeteorImpact[4];
		shower.roidShadows = new RoidShadow[4];
		shower.heights = new float[4];
		shower.airborn = new bool[4];
		shower.sounded = new bool[4];
		shower.MeteoroidImpact = Impact();
		shower.MeteoroidShadow = Prefab(typeof(RoidShadow));
		shower.MeteoroidTail = Prefab(typeof(MeteorTail));
		shower.metSpeed = 1000;
		return shower;
	}

	/// <summary>The chunk loader as the main scene sets it (README: layouts and pool order): pools
	/// of pieces that only take the loader's messages, and per zone a ground piece with four load
	/// triggers along it; the zone 2 ground tells of the desert, zone 3 of the end, the cave's of
	/// the cave.</summary>
	protected ChunkPartLoader Loader()
	{
		var loader = GameObject.FindGameObjectWithTag("chunk").GetComponent<ChunkPartLoader>();
		loader.enabled = true;
		loader.fillerName = "fill";
		loader.puzName = "puz";
		loader.caveName = "cave";
		loader.chunksNumber = new[] { 2, 2, 2 };
		loader.zoneNumber = 3;
		loader.objs = Enumerable.Repeat(Piece(), 8).ToArray();
		loader.objsMaxes = Enumerable.Repeat(6, 8).ToArray();
		loader.objsCounts = new int[8];
		loader.ground = new[] { Ground(4), Ground(4, typeof(TriggerLoadChunDesertk)), Ground(4, typeof(TriggerLoadChunkEnd)), Ground(4, typeof(CaveChunk), typeof(CaveChunkCam)) };
		Func<Transform[]> deco = () => Enumerable.Range(0, 8).Select(i => new GameObject("deco").transform).ToArray();
		loader.z1Deco = deco();
		loader.z2Deco = deco();
		loader.z3Deco = deco();
		loader.mets = new ChunkMeteor[15];
		loader.met = Prefab(typeof(ChunkMeteor), typeof(AudioSource));
		loader.met.GetComponent<ChunkMeteor>().metSpeed = 1000;
		loader.metTail = loader.astTail = Prefab(typeof(MeteorTail));
		loader.metShadow = Prefab(typeof(Renderer), typeof(MeteorShadow));
		loader.metImpact = loader.astImpact = Impact();
		loader.ast = Prefab(typeof(RndAst), typeof(AudioSource), typeof(ShockWave), typeof(Renderer), typeof(ShockWaveAnimation));
		var ast = loader.ast.GetComponent<RndAst>();
		ast.shockwave = loader.ast.GetComponent<ShockWave>();
		ast.shockwave.fake = true;
		ast.wave = loader.ast.GetComponent<ShockWaveAnimation>();
		ast.wave.images = new Texture[4];
		loader.astShadow = Prefab(typeof(AstShadow));
		loader.astShadow.GetComponent<AstShadow>().targets = new Transform[0];
		loader.power = Sphere(Prefab(typeof(SphereCollider), typeof(Teleporter)), 50);
		foreach (var banner in new[] { typeof(TeleSplash), typeof(flySplash) })
			new GameObject("banner", typeof(GUITexture), banner).transform.parent = pause.transform;
		loader.shower = Shower();
		return loader;
	}

	/// <summary>An asteroid with its shadow, as the earlier loaders pool them.</summary>
	public static GameObject Asteroids()
	{
		GameObject group = Prefab(typeof(asteroidControl));
		group.GetComponent<asteroidControl>().roid = Prefab(typeof(asteroid), typeof(AudioSource));
		group.GetComponent<asteroidControl>().shad = Prefab(typeof(asteroidShadow));
		return group;
	}

	/// <summary>A pooled piece that only takes the loader's messages.</summary>
	public static GameObject Piece()
	{
		GameObject piece = Prefab(typeof(hitObject));
		piece.GetComponent<hitObject>().particles = new Transform[0];
		return piece;
	}

	public static GameObject Ground(int triggers, params Type[] marks)
	{
		GameObject ground = Prefab();
		for (int z = 1000 / triggers; z < 2000; z += 2000 / triggers)
		{
			GameObject trigger = Sphere(new GameObject("load", typeof(SphereCollider), typeof(TriggerLoadChunk)), 150);
			trigger.transform.parent = ground.transform;
			trigger.transform.localPosition = new Vector3(0, 0, z);
		}
		if (marks.Length > 0) Sphere(new GameObject("mark", marks.Prepend(typeof(SphereCollider)).ToArray()), 150).transform.parent = ground.transform;
		return ground;
	}

	public static void NoExceptions()
	{
		Assert.True(Debug.exceptions.Count == 0, string.Join("\n", Debug.exceptions));
	}

	/// <summary>A scene object under the pause object, with a trigger sphere of the given radius.</summary>
	protected GameObject Trigger(string tag, float radius, params Type[] components)
	{
		GameObject go = Sphere(Make(tag, components.Prepend(typeof(SphereCollider)).ToArray()), radius);
		go.transform.parent = pause.transform;
		return go;
	}

	public static GameObject Sphere(GameObject go, float radius)
	{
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
		GameObject go = TrackScene.Sphere(Make(script.Name, script, typeof(SphereCollider), typeof(Animation), typeof(AudioSource)), 20);
		go.animation.AddClip("Hit", 0.5f);
		go.transform.parent = pause.transform;
		return go;
	}
}
