// Stand-in for the Unity engine (not Unity): the scene and the frame loop that Unity runs inside
// itself, which the host (the example, the tests) drives here with Scene.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool inFrame;
		internal static string levelToLoad;

		/// <summary>Builders of the scenes that Application.LoadLevel can load, by name.</summary>
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		/// <summary>Empties the scene and resets time, input, loaded level and logs.</summary>
		public static void Clear()
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			objects.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			builders.Clear();
			levelToLoad = null;
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
			Input.Clear();
			Application.loadedLevelName = "";
			Application.quitRequested = false;
			AudioListener.volume = 1;
			Debug.Clear();
			Physics.touching.Clear();
		}

		/// <summary>Makes go an asset that Instantiate copies: it stays out of the running scene.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			return go;
		}

		/// <summary>One frame: Start, Update, coroutines, animations, triggers, then Destroy.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			Input.BeginFrame();
			inFrame = true;
			try
			{
				var running = new List<MonoBehaviour>();
				foreach (GameObject go in objects.ToArray())
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) running.Add((MonoBehaviour)c);
				foreach (MonoBehaviour b in running)
					if (!b.started && Live(b))
					{
						b.started = true;
						Run(b, "Start");
					}
				foreach (MonoBehaviour b in running)
					if (b.started && Live(b)) Run(b, "Update");
				foreach (Coroutine c in coroutines.ToArray())
					if (!c.owner.destroyed && c.owner.gameObject.activeInHierarchy && Ready(c)) Step(c);
				coroutines.RemoveAll(c => c.done || c.owner.destroyed);
				foreach (GameObject go in objects.ToArray())
					if (go.activeInHierarchy)
						foreach (Component c in go.components.ToArray())
						{
							if (c is Animation) ((Animation)c).Advance(deltaTime);
							if (c is AudioSource) ((AudioSource)c).Advance(deltaTime);
						}
				Physics.Triggers();
			}
			finally
			{
				inFrame = false;
			}
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			Input.EndFrame();
			if (levelToLoad != null) Load();
		}

		/// <summary>Runs frames of deltaTime until the given game seconds have passed.</summary>
		public static void Run(float seconds, float deltaTime = 1 / 30f)
		{
			for (float t = 0; t < seconds - deltaTime / 2; t += deltaTime) Frame(deltaTime);
		}

		/// <summary>Host call: the app goes to the background (true) or comes back (false), as Unity
		/// tells every behaviour of the active objects with OnApplicationPause.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) Messages.Send(go, "OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver, false);
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Run(MonoBehaviour b, string name)
		{
			foreach (MethodInfo m in Messages.Find(b.GetType(), name))
				if (m.GetParameters().Length == 0)
				{
					Messages.Invoke(b, m, null);
					return;
				}
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor is float) return Time.time >= (float)c.waitFor;
			if (c.waitFor is Coroutine) return ((Coroutine)c.waitFor).done;
			return true;
		}

		internal static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds) c.waitFor = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is IEnumerator) c.waitFor = c.owner.StartCoroutine((IEnumerator)y);
			else c.waitFor = y;
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject)
			{
				var go = (GameObject)o;
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Transform) DestroyNow(((Component)o).gameObject);
			else
			{
				o.destroyed = true;
				((Component)o).gameObject.components.Remove((Component)o);
			}
		}

		static void Load()
		{
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.keepOnLoad && !go.isPrefab && go.transform.parent == null) DestroyNow(go);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			Action build;
			if (builders.TryGetValue(name, out build)) build();
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeSinceLevelLoad;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		/// <summary>Set when the game asked to quit.</summary>
		public static bool quitRequested;

		/// <summary>Loads the named scene at the end of the frame (at once outside a frame).</summary>
		public static void LoadLevel(string name)
		{
			Scene.levelToLoad = name;
			if (!Scene.inFrame) Scene.Frame(0);
		}

		public static void Quit() { quitRequested = true; }
	}

	public static class Debug
	{
		/// <summary>What was logged as an error, and the exceptions that scripts threw.</summary>
		public static readonly List<string> errors = new List<string>();
		public static readonly List<Exception> exceptions = new List<Exception>();
		/// <summary>Whether logs are written to standard error.</summary>
		public static bool echo = true;

		internal static void Clear() { errors.Clear(); exceptions.Clear(); }

		public static void Log(object message) { if (echo) Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { if (echo) Console.Error.WriteLine("Warning: " + message); }

		public static void LogError(object message)
		{
			errors.Add(message + "");
			if (echo) Console.Error.WriteLine("Error: " + message);
		}

		public static void LogException(Exception e)
		{
			exceptions.Add(e);
			if (echo) Console.Error.WriteLine(e);
		}
	}
}
