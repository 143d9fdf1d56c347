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
	static ActivatePauseTest global;
	static TitleScreenController title;
	static StatsTest stats;
	static FinishController finish;
	static DynamicAchievements dyn;

	// A scene object: name, tag (or none), parent (or none) and components, with blank art and sound.
	static GameObject Go(string name, string tag, Transform parent, params Type[] types)
	{
		var go = new GameObject(name, types);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in types)
		{
			Component c = go.GetComponent(t);
			if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			if (c is GUITexture) ((GUITexture)c).texture = new Texture2D(64, 64);
			if (c is AudioSource) ((AudioSource)c).clip = new AudioClip { length = 1 };
		}
		return go;
	}

	static T Add<T>(string name, string tag, Transform parent, params Type[] more) where T : Component
	{
		var types = new List<Type>(more);
		types.Insert(0, typeof(T));
		return Go(name, tag, parent, types.ToArray()).GetComponent<T>();
	}

	// A prefab (out of the scene until copied), with a trigger sphere of the given radius.
	static T Prefab<T>(string name, float radius, params Type[] more) where T : Component
	{
		T c = Add<T>(name, null, null, more);
		Scene.Prefab(c.gameObject);
		if (radius > 0) Trigger(c.gameObject, 0, radius);
		return c;
	}

	static void Trigger(GameObject go, float z, float radius)
	{
		go.transform.localPosition = new Vector3(0, 0, z);
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.isTrigger = true;
		s.radius = radius;
	}

	// What the inspector holds where the scene below sets nothing: blank art, sound and effects, and
	// (as Unity serializes them) arrays, lists and strings never null; arrays 16 long, past every
	// index the scripts read. Fields holding scripts are left to the scene and the scripts.
	static void Fill(MonoBehaviour b)
	{
		foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			if (f.GetValue(b) != null) continue;
			if (t == typeof(string)) f.SetValue(b, "");
			else if (t.IsGenericType) f.SetValue(b, Activator.CreateInstance(t));
			else if (!t.IsArray) f.SetValue(b, Blank(t, f.Name));
			else
			{
				Array a = Array.CreateInstance(t.GetElementType(), 16);
				for (int i = 0; i < a.Length; i++) a.SetValue(Blank(t.GetElementType(), f.Name), i);
				f.SetValue(b, a);
			}
		}
	}

	static object Blank(Type t, string name)
	{
		if (typeof(Texture).IsAssignableFrom(t)) return new Texture2D(64, 64);
		if (t == typeof(AudioClip)) return new AudioClip { length = 1 };
		if (t == typeof(Material) || t == typeof(Font)) return Activator.CreateInstance(t);
		if (t == typeof(GameObject) || t == typeof(Transform))
		{
			GameObject g = Go(name, null, null, typeof(Renderer), typeof(ParticleSystem), typeof(GUITexture));
			return t == typeof(GameObject) ? g : (object)g.transform;
		}
		if (!typeof(Component).IsAssignableFrom(t) || typeof(MonoBehaviour).IsAssignableFrom(t) || typeof(Collider).IsAssignableFrom(t)) return null;
		return Go(name, null, null, t == typeof(Renderer) ? new[] { t } : new[] { t, typeof(Renderer) }).GetComponent(t);
	}

	static void Build()
	{
		global = Add<ActivatePauseTest>("pause", "pause", null, typeof(AudioSource));
		Transform pause = global.transform;
		stats = Add<StatsTest>("Player", "Player", pause, typeof(flickMoveTest), typeof(LoadSkinTest), typeof(SphereCollider), typeof(AudioSource));
		stats.GetComponent<SphereCollider>().radius = 10;
		Go("heaven", null, stats.transform, typeof(HeavenLight), typeof(Renderer));
		Animation skin = Prefab<Animation>("skin", 0);
		skin.tag = "skin";
		foreach (string clip in new[] { "Run", "Hurt", "Death", "Revive", "Fly", "GetUp", "Slide" })
			skin.AddClip(clip, clip == "Run" ? 0.7f : 1, clip == "Run" || clip == "Fly");
		stats.GetComponent<LoadSkinTest>().Skins = new[] { skin.gameObject };
		stats.lava = Add<Animation>("lava", null, pause);
		stats.lava.AddClip("idle", 1);
		stats.GetComponent<flickMoveTest>().lava = stats.lava.transform;
		stats.ambient = Add<CaveAmbient>("caveAmbient", null, pause, typeof(AudioSource));
		Go("target", "target", pause, typeof(moveTest));
		Go("quit", null, pause, typeof(clickQuitToMenu), typeof(GUITexture)).guiTexture.pixelInset = new Rect(0, Screen.height - 80, 120, 80);
		Go("rot", "rot", null, typeof(GlobalRotator));
		Go("points", "points", null);
		Go("camera", "MainCamera", null, typeof(Camera), typeof(quit));

		dyn = stats.dynAch = global.goals = Add<DynamicAchievements>("dynAch", "dynAch", null, typeof(AudioSource));
		dyn.stats = stats;
		dyn.levelRequirements = new[] { 3, 3, 4, 4, 5, 5, 6, 6, 7, 7 };
		PauseMenu menu = dyn.pausemenu = Add<PauseMenu>("pauseMenu", null, pause, typeof(GUITexture));
		global.achs = Add<Achievements>("achieve", "achieve", null);
		global.gemHolder = Add<storeLevel>("level", "level", null);

		title = global.titleScreen = Add<TitleScreenController>("title", "title", null);
		title.global = global;
		title.player = stats.gameObject;
		title.trippy = stats;
		title.cam = Add<Camera>("titleCamera", null, null).transform;
		title.dino = Add<Animation>("dino", null, null);
		title.dino.AddClip("Intro", 2);
		title.dino.AddClip("Sleep", 2, true);
		title.credit = Add<CreditButton>("credit", null, null, typeof(GUITexture));
		title.credit.main = title;

		finish = global.finishScreen = Add<FinishController>("finish", null, null);
		finish.global = global;
		finish.dyn = dyn;
		finish.achs = menu;
		finish.besttimes = new float[5];
		finish.displayTimes = Array.ConvertAll(new int[5], i => Add<GUIText>("best", null, null));
		finish.cont = Add<VictoryNext>("continue", null, null, typeof(GUITexture));
		finish.cont.controller = finish;
		finish.cont.guiTexture.pixelInset = new Rect(Screen.width / 2 - 100, 20, 200, 80);
		finish.doneStar = Prefab<Renderer>("star", 0).gameObject;

		BuildTrack(pause);
		foreach (MonoBehaviour b in scripts.ToArray()) Fill(b);
	}

	static void BuildTrack(Transform pause)
	{
		ChunkPartLoader track = Add<ChunkPartLoader>("chunk", "chunk", null);
		track.fillerName = "fill";
		track.puzName = "puz";
		track.caveName = "cave";
		track.zoneNumber = 3;
		track.chunksNumber = new[] { 2, 2, 2 };
		// The pools, in the order that the layouts of src/Resources give (README).
		track.objs = new[] { Gem(), Hit("log", 0.2, 0), Hit("ramp", 1, 0, true), Hit("lava", 0, 0), Hit("boulder", 0.25, 0), Hit("fence", 1.2, 5), Hit("rock", 0.15, 0), Hit("bush", 1, 2) };
		track.objsMaxes = new[] { 40, 10, 6, 6, 6, 6, 6, 6 };
		track.objsCounts = new int[8];
		// Ground of zones 1 to 3 and of caves: four triggers load the next parts as the runner meets
		// them, and one starts the zone or the cave.
		track.ground = new GameObject[4];
		Type[] starts = { null, typeof(TriggerLoadChunDesertk), typeof(TriggerLoadChunkEnd), typeof(CaveChunk) };
		for (int g = 0; g < 4; g++)
		{
			Transform ground = (track.ground[g] = Prefab<Renderer>("ground" + g, 0).gameObject).transform;
			for (int z = 0; z < 2000; z += 500) Trigger(Go("load", null, ground, typeof(TriggerLoadChunk)), z, 200);
			if (starts[g] != null) Trigger(Go("start", null, ground, starts[g]), 0, 200);
		}
		ChunkMeteor met = Prefab<ChunkMeteor>("meteor", 0, typeof(AudioSource));
		met.metSpeed = 2000;
		met.postSpeed = 5000;
		track.met = met.gameObject;
		track.mets = new ChunkMeteor[15];
		track.metTail = track.astTail = Prefab<MeteorTail>("tail", 0).gameObject;
		track.metShadow = Prefab<MeteorShadow>("shadow", 0, typeof(Renderer)).gameObject;
		MeteorImpact impact = Prefab<MeteorImpact>("impact", 0, typeof(ZoneMaterial), typeof(Renderer));
		impact.zone = impact.GetComponent<ZoneMaterial>();
		track.metImpact = track.astImpact = impact.gameObject;
		RndAst ast = Prefab<RndAst>("asteroid", 0, typeof(AudioSource));
		ast.shockwave = Add<ShockWave>("shockwave", "asteroid", ast.transform, typeof(SphereCollider));
		ast.shockwave.baseScale = 1;
		ast.shockwave.GetComponent<SphereCollider>().radius = 60;
		ast.wave = Add<ShockWaveAnimation>("wave", null, ast.transform, typeof(Renderer));
		track.ast = ast.gameObject;
		track.astShadow = Prefab<AstShadow>("astShadow", 0).gameObject;
		track.power = Prefab<Teleporter>("power", 0).gameObject;
		MeteorControl shower = track.shower = Add<MeteorControl>("shower", null, pause, typeof(AudioSource));
		shower.metSpeed = 2000;
		shower.MeteoroidImpact = track.metImpact;
		shower.MeteoroidShadow = Prefab<RoidShadow>("roidShadow", 0).gameObject;
		shower.MeteoroidTail = track.metTail;
	}

	// A pooled obstacle: the code it sends to StatsTest.UpSpeed, its score, whether it launches.
	static GameObject Hit(string name, double speed, int score, bool fly = false)
	{
		hitObject h = Prefab<hitObject>(name, 20, typeof(disappear), typeof(Renderer), typeof(AudioSource));
		h.speed = speed;
		h.score = score;
		h.fly = fly;
		return h.gameObject;
	}

	static GameObject Gem()
	{
		GemMag g = Prefab<GemMag>("gem", 30, typeof(disappear), typeof(Renderer), typeof(AudioSource));
		g.dis = g.GetComponent<disappear>();
		g.audioSound = g.GetComponent<AudioSource>();
		return g.gameObject;
	}

	static void Main(string[] args)
	{
		Debug.echo = false;
		float quitAfter = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 600;
		float steer = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : float.NaN;
		Build();
		Scene.Run(1, dt);
		Console.WriteLine("title: curtain " + (title.unloading ? "opening" : "open") + ", " + global.totalgems + " gems saved; a tap is released");
		Tap(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		float tapped = Time.time;
		while (title.play) Scene.Frame(dt);
		Console.WriteLine("intro: eruption " + title.eruption.isPlaying + ", the run starts " + (Time.time - tapped).ToString("0.00") + " s after the release: in game " + global.ingame + ", dino " + (title.dino.IsPlaying("Sleep") ? "asleep" : "awake"));
		Console.WriteLine("  time       z  speed  score  hit");
		Transform runner = stats.transform;
		Input.SetMouseButton(1, true);
		for (int frame = 1; global.ingame && global.time < quitAfter; frame++)
		{
			// The finger held low on the screen, at the steering x.
			float x = float.IsNaN(steer) ? Mathf.Sin(frame * dt * 0.7f) * 100 : steer;
			Input.mousePosition = new Vector3(Screen.width * (0.5f + x / 240), 50, 0);
			Scene.Frame(dt);
			if (frame % 30 == 0)
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,6:0.0} {1,7:0} {2,6:0} {3,6:0} {4,4:0.0}", global.time, runner.position.z, stats.speed, stats.score, stats.hitTime));
		}
		Input.SetMouseButton(1, false);
		if (global.ingame)
		{
			// The pause key, then the pause menu's quit button.
			Input.SetKey(KeyCode.Space, true);
			Scene.Frame(dt);
			Input.SetKey(KeyCode.Space, false);
			Tap(new Vector3(60, Screen.height - 40, 0));
			Console.WriteLine("quit at " + global.time.ToString("0.0") + " s: back on the title, in game " + global.ingame + ", " + global.totalgems + " gems in all");
		}
		else
		{
			Console.WriteLine("dead at " + global.time.ToString("0.0") + " s, hit time " + stats.hitTime);
			Panel();
			Console.WriteLine("finish, time: " + finish.timeGUI.text + ", best times " + string.Join(" ", Array.ConvertAll(finish.displayTimes, t => t.text)));
			Panel();
			Console.WriteLine("finish, gems: " + finish.scoreGUI.text + ", " + global.totalgems + " in all");
			if (finish.finished)
			{
				Panel();
				Console.WriteLine("finish, goals: level " + finish.achLevel.text + ", stars " + dyn.levelProgress + " of " + dyn.levelRequirements[dyn.level % 10]);
			}
			Scene.Run(1, dt);
			Console.WriteLine("title again: finish shown " + finish.finished + ", tap prompt " + title.tap.renderer.enabled);
		}
		// The goals as their panel last showed them, with the progress where a text holds '#'.
		GUIText[] goals = { dyn.pausemenu.ach1Desc, dyn.pausemenu.ach2Desc, dyn.pausemenu.ach3Desc };
		for (int i = 0; i < 3; i++)
			Console.WriteLine("goal: " + goals[i].text.Replace("\n", " ") + (dyn.achievementsComplete[i] ? " (done)" : ""));
		PlayerPrefs.Save();
		Console.WriteLine("script exceptions " + Debug.exceptions.Count + ", errors " + Debug.errors.Count);
		foreach (Exception e in Debug.exceptions) Console.WriteLine(e.Message + e.StackTrace.Split('\n')[0]);
		foreach (string e in Debug.errors) Console.WriteLine(e);
	}

	// Frames until the finish screen's panel has counted up, then a tap on its continue button.
	static void Panel()
	{
		for (int i = 0; i < 600 && !finish.achCompleted; i++) Scene.Frame(dt);
		Tap(new Vector3(Screen.width / 2, 60, 0));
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
}
