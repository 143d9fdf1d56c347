// The start: builds the later game's main scene in code, as the engine would load it from its scene
// file, then plays it frame by frame through the stand-in: title, intro, a run, its end and the finish.
// dotnet run --project example [seconds before quitting the run] [steering x, -100..100; default sweeps]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program
{
	const float dt = 1 / 30f;
	static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

	// A scene object with a name, a tag (or none), a parent (or none) and components.
	static GameObject Go(string name, string tag, Transform parent, params Type[] types)
	{
		var go = new GameObject(name, types);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in types)
			if (typeof(MonoBehaviour).IsAssignableFrom(t)) scripts.Add((MonoBehaviour)go.GetComponent(t));
			else Look(go.GetComponent(t));
		return go;
	}

	static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

	// Blank art and sound for a component that shows or plays something.
	static void Look(Component c)
	{
		if (c is GUITexture) ((GUITexture)c).texture = new Texture2D(64, 64);
		if (c is AudioSource) ((AudioSource)c).clip = new AudioClip { length = 1 };
	}

	// What the inspector holds where the scene sets nothing of the scripts' own: blank placeholders
	// for art, sound and effects, and (as Unity serializes them) arrays and strings never null.
	static object Blank(Type t, string name)
	{
		if (typeof(Texture).IsAssignableFrom(t)) return new Texture2D(64, 64);
		if (t == typeof(AudioClip)) return new AudioClip { length = 1 };
		if (t == typeof(Material)) return new Material();
		if (t == typeof(Font)) return new Font();
		if (t == typeof(GameObject) || t == typeof(Transform))
		{
			GameObject g = Go(name, null, null, typeof(Renderer), typeof(ParticleSystem), typeof(GUITexture));
			return t == typeof(Transform) ? (object)g.transform : g;
		}
		if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) && !typeof(Collider).IsAssignableFrom(t))
			return Go(name, null, null, t == typeof(Renderer) ? new[] { t } : new[] { t, typeof(Renderer) }).GetComponent(t);
		return null;
	}

	static void Fill(MonoBehaviour b)
	{
		foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(b) != null) continue;
			Type t = f.FieldType;
			if (t == typeof(string)) f.SetValue(b, "");
			else if (t.IsArray)
			{
				Array a = Array.CreateInstance(t.GetElementType(), 16);
				for (int i = 0; i < a.Length; i++) a.SetValue(Blank(t.GetElementType(), f.Name), i);
				f.SetValue(b, a);
			}
			else if (t.IsGenericType) f.SetValue(b, Activator.CreateInstance(t));
			else f.SetValue(b, Blank(t, f.Name));
		}
	}

	static ActivatePauseTest global;
	static TitleScreenController title;
	static StatsTest stats;
	static FinishController finish;
	static DynamicAchievements dyn;

	static void Build()
	{
		Transform pause = Go("pause", "pause", null, typeof(ActivatePauseTest), typeof(AudioSource)).transform;
		global = Get<ActivatePauseTest>(pause.gameObject);
		GameObject player = Go("Player", "Player", pause, typeof(StatsTest), typeof(flickMoveTest), typeof(LoadSkinTest), typeof(SphereCollider), typeof(AudioSource));
		stats = Get<StatsTest>(player);
		Get<SphereCollider>(player).radius = 10;
		Go("heaven", null, player.transform, typeof(HeavenLight), typeof(Renderer));
		GameObject skin = Scene.Prefab(Go("skin", "skin", null, typeof(Animation)));
		foreach (string clip in new[] { "Run", "Hurt", "Death", "Revive", "Fly", "GetUp", "Slide" })
			Get<Animation>(skin).AddClip(clip, clip == "Run" ? 0.7f : 1, clip == "Run" || clip == "Fly");
		Get<LoadSkinTest>(player).Skins = new[] { skin };
		GameObject lava = Go("lava", null, pause, typeof(Animation));
		Get<Animation>(lava).AddClip("idle", 1);
		stats.lava = Get<Animation>(lava);
		Get<flickMoveTest>(player).lava = lava.transform;
		stats.ambient = Get<CaveAmbient>(Go("caveAmbient", null, pause, typeof(CaveAmbient), typeof(AudioSource)));
		Go("target", "target", pause, typeof(moveTest));
		Go("quit", null, pause, typeof(clickQuitToMenu), typeof(GUITexture)).guiTexture.pixelInset = new Rect(0, Screen.height - 80, 120, 80);

		dyn = Get<DynamicAchievements>(Go("dynAch", "dynAch", null, typeof(DynamicAchievements), typeof(AudioSource)));
		dyn.stats = stats;
		dyn.levelRequirements = new[] { 3, 3, 4, 4, 5, 5, 6, 6, 7, 7 };
		stats.dynAch = dyn;
		PauseMenu menu = Get<PauseMenu>(Go("pauseMenu", null, pause, typeof(PauseMenu), typeof(GUITexture)));
		dyn.pausemenu = menu;
		global.goals = dyn;
		global.achs = Get<Achievements>(Go("achieve", "achieve", null, typeof(Achievements)));
		global.gemHolder = Get<storeLevel>(Go("level", "level", null, typeof(storeLevel)));

		Go("rot", "rot", null, typeof(GlobalRotator));
		GameObject cam = Go("camera", "MainCamera", null, typeof(Camera), typeof(quit));
		cam.transform.position = new Vector3(0, 220, -55135);

		title = Get<TitleScreenController>(Go("title", "title", null, typeof(TitleScreenController)));
		global.titleScreen = title;
		title.global = global;
		title.player = player;
		title.trippy = stats;
		title.pauseMenu = menu;
		title.cam = Go("titleCamera", null, null, typeof(Camera)).transform;
		title.dino = Get<Animation>(Go("dino", null, null, typeof(Animation)));
		title.dino.AddClip("Intro", 2);
		title.dino.AddClip("Sleep", 2, true);
		title.back = Get<MenuButton>(Go("back", null, null, typeof(MenuButton), typeof(GUITexture)));
		title.credit = Get<CreditButton>(Go("credit", null, null, typeof(CreditButton), typeof(GUITexture)));
		title.back.main = title.credit.main = title;
		title.loadTop = Get<GUITexture>(Go("loadTop", null, null, typeof(GUITexture)));
		title.loadBot = Get<GUITexture>(Go("loadBot", null, null, typeof(GUITexture)));
		title.loadTop.pixelInset = new Rect(0, Screen.height * 0.4f, Screen.width, Screen.height);
		title.loadBot.pixelInset = new Rect(0, Screen.height * 0.4f - Screen.height, Screen.width, Screen.height);

		finish = Get<FinishController>(Go("finish", null, null, typeof(FinishController)));
		global.finishScreen = finish;
		finish.global = global;
		finish.dyn = dyn;
		finish.achs = menu;
		finish.besttimes = new float[5];
		finish.displayTimes = new GUIText[5];
		for (int i = 0; i < 5; i++) finish.displayTimes[i] = Get<GUIText>(Go("best" + i, null, null, typeof(GUIText)));
		finish.cont = Get<VictoryNext>(Go("continue", null, null, typeof(VictoryNext), typeof(GUITexture)));
		finish.cont.controller = finish;
		finish.cont.guiTexture.pixelInset = new Rect(Screen.width / 2 - 100, 20, 200, 80);
		finish.doneStar = Scene.Prefab(Go("star", null, null, typeof(Renderer)));

		BuildTrack(pause);
		foreach (MonoBehaviour b in scripts.ToArray()) Fill(b);
	}

	static void BuildTrack(Transform pause)
	{
		ChunkPartLoader track = Get<ChunkPartLoader>(Go("chunk", "chunk", null, typeof(ChunkPartLoader)));
		track.fillerName = "fill";
		track.puzName = "puz";
		track.caveName = "cave";
		track.zoneNumber = 3;
		track.chunksNumber = new[] { 2, 2, 2 };
		// The pools, in the order the layouts in src/Resources name them (README).
		track.objs = new[] { Gem(), Hit("rock", 0.2, 0), Hit("ramp", 1, 0, true), Hit("lava", 0, 0), Hit("boulder", 0.25, 0), Hit("fence", 1.2, 5), Hit("log", 0.15, 0), Hit("bush", 1, 2) };
		track.objsMaxes = new[] { 40, 10, 6, 6, 6, 6, 6, 6 };
		track.objsCounts = new int[8];
		// Four ground pieces: zones 1 to 3 and the cave; each meets the runner with four triggers
		// that load the next part, and the later zones' with the trigger that starts that zone.
		track.ground = new GameObject[4];
		Type[] zoneTriggers = { null, typeof(TriggerLoadChunDesertk), typeof(TriggerLoadChunkEnd), typeof(CaveChunk) };
		for (int g = 0; g < 4; g++)
		{
			GameObject ground = track.ground[g] = Scene.Prefab(Go("ground" + g, null, null, typeof(Renderer)));
			for (int z = 0; z < 2000; z += 500) Trigger(Go("load", null, ground.transform, typeof(TriggerLoadChunk)), z, 200);
			if (zoneTriggers[g] != null) Trigger(Go("zone", null, ground.transform, zoneTriggers[g]), 0, 200);
		}
		track.mets = new ChunkMeteor[15];
		track.met = Scene.Prefab(Go("meteor", null, null, typeof(ChunkMeteor), typeof(AudioSource)));
		track.met.GetComponent<ChunkMeteor>().metSpeed = 2000;
		track.met.GetComponent<ChunkMeteor>().postSpeed = 5000;
		track.metTail = Scene.Prefab(Go("tail", null, null, typeof(MeteorTail)));
		track.metShadow = Scene.Prefab(Go("shadow", null, null, typeof(MeteorShadow), typeof(Renderer)));
		track.metImpact = Impact();
		GameObject ast = track.ast = Scene.Prefab(Go("asteroid", null, null, typeof(RndAst), typeof(AudioSource)));
		GameObject shock = Go("shockwave", "asteroid", ast.transform, typeof(ShockWave), typeof(SphereCollider));
		Get<SphereCollider>(shock).radius = 60;
		RndAst rnd = Get<RndAst>(ast);
		rnd.shockwave = Get<ShockWave>(shock);
		rnd.shockwave.baseScale = 1;
		rnd.wave = Get<ShockWaveAnimation>(Go("wave", null, ast.transform, typeof(ShockWaveAnimation), typeof(Renderer)));
		track.astTail = track.metTail;
		track.astShadow = Scene.Prefab(Go("astShadow", null, null, typeof(AstShadow)));
		track.astImpact = track.metImpact;
		track.power = Scene.Prefab(Go("power", null, null, typeof(Teleporter)));
		MeteorControl shower = track.shower = Get<MeteorControl>(Go("shower", null, pause, typeof(MeteorControl), typeof(AudioSource)));
		shower.metSpeed = 2000;
		shower.MeteoroidImpact = track.metImpact;
		shower.MeteoroidShadow = Scene.Prefab(Go("roidShadow", null, null, typeof(RoidShadow)));
		shower.MeteoroidTail = track.metTail;
	}

	// A trigger sphere at local z.
	static void Trigger(GameObject go, float z, float radius)
	{
		go.transform.localPosition = new Vector3(0, 0, z);
		SphereCollider c = go.GetComponent<SphereCollider>() ?? go.AddComponent<SphereCollider>();
		c.isTrigger = true;
		c.radius = radius;
	}

	// A pooled obstacle: the hit code it sends (StatsTest.UpSpeed), the score, whether it launches.
	static GameObject Hit(string name, double speed, int score, bool fly = false)
	{
		GameObject go = Scene.Prefab(Go(name, null, null, typeof(hitObject), typeof(disappear), typeof(Renderer), typeof(AudioSource)));
		Trigger(go, 0, 20);
		hitObject h = Get<hitObject>(go);
		h.speed = speed;
		h.score = score;
		h.fly = fly;
		return go;
	}

	static GameObject Gem()
	{
		GameObject go = Scene.Prefab(Go("gem", null, null, typeof(GemMag), typeof(disappear), typeof(Renderer), typeof(AudioSource)));
		Trigger(go, 0, 30);
		Get<GemMag>(go).dis = Get<disappear>(go);
		Get<GemMag>(go).audioSound = Get<AudioSource>(go);
		return go;
	}

	static GameObject Impact()
	{
		GameObject go = Scene.Prefab(Go("impact", null, null, typeof(MeteorImpact), typeof(ZoneMaterial), typeof(Renderer)));
		Get<MeteorImpact>(go).zone = Get<ZoneMaterial>(go);
		return go;
	}

	static void Main(string[] args)
	{
		Debug.echo = false;
		float quitAfter = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 600;
		float steer = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : float.NaN;
		Build();
		Scene.Run(1, dt);
		Console.WriteLine("title: " + global.totalgems + " gems saved; release a tap to play");
		Tap(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		while (title.play) Scene.Frame(dt);
		Console.WriteLine("intro over at " + Time.time.ToString("0.00") + " s: in game " + global.ingame + ", dino " + (title.dino.IsPlaying("Sleep") ? "asleep" : "awake"));
		Console.WriteLine("  time       z  speed  score  hit");
		Transform runner = stats.transform;
		Input.SetMouseButton(1, true);
		for (int frame = 1; global.ingame && global.time < quitAfter; frame++)
		{
			float x = float.IsNaN(steer) ? Mathf.Sin(frame * dt * 0.7f) * 100 : steer;
			Input.mousePosition = new Vector3(Screen.width * (0.5f + x / 240), 50, 0);
			Scene.Frame(dt);
			if (frame % 30 == 0)
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,6:0.0} {1,7:0} {2,6:0} {3,6:0} {4,4:0.0}", global.time, runner.position.z, stats.speed, stats.score, stats.hitTime));
		}
		Input.SetMouseButton(1, false);
		if (global.ingame)
		{
			// The pause key, then the quit button of the pause menu.
			Input.SetKey(KeyCode.Space, true);
			Scene.Frame(dt);
			Input.SetKey(KeyCode.Space, false);
			Tap(new Vector3(60, Screen.height - 40, 0));
			Console.WriteLine("quit at " + global.time.ToString("0.0") + " s: back on the title, in game " + global.ingame + ", " + global.totalgems + " gems in all");
		}
		else
		{
			Console.WriteLine("dead at " + global.time.ToString("0.0") + " s");
			var next = new Vector3(Screen.width / 2, 60, 0);
			Panel();
			Console.WriteLine("finish, time: " + finish.timeGUI.text + ", best times " + string.Join(" ", Array.ConvertAll(finish.displayTimes, t => t.text)));
			Tap(next);
			Panel();
			Console.WriteLine("finish, gems: " + finish.scoreGUI.text + ", " + global.totalgems + " in all");
			Tap(next);
			if (finish.finished)
			{
				Panel();
				Console.WriteLine("finish, goals: level " + finish.achLevel.text);
				Tap(next);
			}
			Scene.Run(1, dt);
			Console.WriteLine("title again: finish shown " + finish.finished + ", tap prompt " + title.tap.renderer.enabled);
		}
		for (int i = 0; i < 3; i++) Console.WriteLine("goal: " + dyn.achievDescs[i].Replace("\n", " ") + " (" + dyn.achievementProgress[i] + (dyn.achievementsComplete[i] ? ", done)" : ")"));
		PlayerPrefs.Save();
		Report();
	}

	// Frames until the finish screen's panel has counted up.
	static void Panel()
	{
		for (int i = 0; i < 600 && !finish.achCompleted; i++) Scene.Frame(dt);
	}

	// A press and release of the right button at pos, as a touch reaches the scripts.
	static void Tap(Vector3 pos)
	{
		Input.mousePosition = pos;
		Input.SetMouseButton(1, true);
		Scene.Frame(dt);
		Input.SetMouseButton(1, false);
		Scene.Frame(dt);
	}

	static void Report()
	{
		foreach (Exception e in Debug.exceptions) Console.WriteLine(e);
		foreach (string e in Debug.errors) Console.WriteLine(e);
	}
}
