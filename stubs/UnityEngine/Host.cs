// Stand-in for the Unity engine (not Unity): input and screen (set by the host), PlayerPrefs in a
// plain file, Resources from the Resources folder beside the program, and sphere-only physics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { Space, Escape, Home, P, Q }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;

		public Touch(TouchPhase phase, Vector2 position)
		{
			this.phase = phase;
			this.position = position;
		}
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	/// <summary>Input as the host sets it; edges (button down and up, touches) hold for one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly bool[] buttons = new bool[3], was = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0];

		/// <summary>Host call: presses or releases a mouse button from the next frame on.</summary>
		public static void SetMouseButton(int button, bool pressed) { buttons[button] = pressed; }

		/// <summary>Host call: holds or lets go of a key.</summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed) keys.Add(key);
			else keys.Remove(key);
		}

		/// <summary>Host call: the touches of the next frame only; the first also moves the mouse
		/// position there, as on a touch screen.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			touchList = touches;
			if (touches.Length > 0) mousePosition = touches[0].position;
		}

		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static Touch[] touches { get { return touchList; } }
		public static int touchCount { get { return touchList.Length; } }

		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++)
			{
				down[i] = buttons[i] && !was[i];
				up[i] = !buttons[i] && was[i];
				was[i] = buttons[i];
			}
		}

		internal static void EndFrame()
		{
			touchList = new Touch[0];
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
		}

		internal static void Clear()
		{
			EndFrame();
			for (int i = 0; i < 3; i++) buttons[i] = was[i] = false;
			keys.Clear();
			mousePosition = Vector3.zero;
		}
	}

	/// <summary>Kept in one plain file (path settable), one "key type value" line each.</summary>
	public static class PlayerPrefs
	{
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> values;

		/// <summary>Host setting: the file; setting it reloads what that file holds.</summary>
		public static string path { set { file = value; values = null; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = Uri.UnescapeDataString(p[2]);
						values[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Values)
				sb.Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(kv.Value is int ? "i" : kv.Value is float ? "f" : "s").Append('\t')
					.Append(Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			File.WriteAllText(file, sb.ToString());
		}
	}

	public static class Resources
	{
		/// <summary>A TextAsset from Resources/&lt;path&gt;.txt beside the program; null when there is none.</summary>
		public static Object Load(string path)
		{
			string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(f) ? new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) } : null;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal Vector3 WorldCenter { get { return transform.position; } }

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	/// <summary>Spheres only: trigger messages between overlapping spheres, and ray tests. With no
	/// rigid bodies here, the solid sphere of a pair stands for the moving body that Unity needs, so
	/// two triggers (as two static ones in Unity) send nothing to each other.</summary>
	public static class Physics
	{
		internal static readonly HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

		static List<SphereCollider> Spheres()
		{
			var list = new List<SphereCollider>();
			foreach (GameObject go in Scene.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is SphereCollider && ((SphereCollider)c).enabled && !c.destroyed) list.Add((SphereCollider)c);
			return list;
		}

		internal static void Triggers()
		{
			List<SphereCollider> spheres = Spheres();
			var min = new Dictionary<SphereCollider, float>();
			foreach (SphereCollider s in spheres) min[s] = s.WorldCenter.z - s.WorldRadius;
			spheres.Sort((a, b) => min[a].CompareTo(min[b]));
			var now = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < spheres.Count; i++)
			{
				SphereCollider a = spheres[i];
				Vector3 ca = a.WorldCenter;
				float ra = a.WorldRadius;
				for (int j = i + 1; j < spheres.Count && min[spheres[j]] <= ca.z + ra; j++)
				{
					SphereCollider b = spheres[j];
					if (a.gameObject == b.gameObject || a.isTrigger == b.isTrigger) continue;
					float r = ra + b.WorldRadius;
					if ((b.WorldCenter - ca).sqrMagnitude <= r * r)
						now.Add(a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a));
				}
			}
			foreach (var pair in now) Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching) if (!now.Contains(pair)) Tell(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Tell((SphereCollider, SphereCollider) pair, string message)
		{
			if (!pair.Item1.destroyed && !pair.Item2.destroyed) pair.Item1.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
			if (!pair.Item1.destroyed && !pair.Item2.destroyed) pair.Item2.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool hit = false;
			foreach (SphereCollider s in Spheres())
			{
				Vector3 oc = origin - s.WorldCenter;
				float b = Vector3.Dot(oc, d), c = oc.sqrMagnitude - s.WorldRadius * s.WorldRadius;
				float disc = b * b - c;
				if (disc < 0 || c < 0) continue; // as Unity: no hit on a collider the ray starts inside
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0 || t > distance || (hit && t >= hitInfo.distance)) continue;
				hit = true;
				hitInfo.collider = s;
				hitInfo.distance = t;
			}
			return hit;
		}
	}
}
