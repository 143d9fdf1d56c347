// Stand-in for the Unity engine (not Unity): animation, sound, particles, camera, rendering and
// GUI components, plain, written for this project's scripts. Art and sound are blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float speed = 1;
		public float time;
		public float length;
		/// <summary>Host setting: a looping state never ends by itself.</summary>
		public bool loop;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly Queue<string> queued = new Queue<string>();

		/// <summary>Host call: adds a named clip of the given length in seconds.</summary>
		public AnimationState AddClip(string name, float length, bool loop = false)
		{
			var s = new AnimationState { name = name, length = length, loop = loop };
			states.Add(s);
			return s;
		}

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		internal void CopyClips(Animation from)
		{
			foreach (AnimationState s in from.states) AddClip(s.name, s.length, s.loop).speed = s.speed;
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		/// <summary>Plays the first clip.</summary>
		public bool Play() { return states.Count > 0 && Play(states[0].name); }

		/// <summary>Plays the named clip from its start and stops the others.</summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			Stop();
			s.enabled = true;
			return true;
		}

		/// <summary>Plays the named clip once the others have ended.</summary>
		public AnimationState PlayQueued(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return null;
			if (isPlaying) queued.Enqueue(animation);
			else Play(animation);
			return s;
		}

		public void Stop()
		{
			queued.Clear();
			foreach (AnimationState s in states) { s.enabled = false; s.time = 0; }
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states)
				if (s.enabled)
				{
					s.time += dt * s.speed;
					if (!s.loop && s.time >= s.length) { s.enabled = false; s.time = 0; }
				}
			if (!isPlaying && queued.Count > 0)
			{
				AnimationState next = this[queued.Dequeue()];
				next.enabled = true;
			}
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Length in seconds; a blank placeholder is silent.</summary>
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public float time;
		bool playing;
		/// <summary>Host view: the clip last started by PlayOneShot.</summary>
		public AudioClip lastOneShot;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			time = 0;
			playing = clip != null;
		}

		public void Stop() { playing = false; }

		/// <summary>
		/// Only records the clip, and nothing sounds; Unity plays it alongside the source's own
		/// clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }

		/// <summary>
		/// An empty body: no sound plays and no object is made, unlike Unity, which creates a
		/// temporary object at position to play the clip.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

		internal void Advance(float dt)
		{
			if (!playing) return;
			time += dt * pitch;
			if (clip == null || (!loop && time >= clip.length)) playing = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public bool enableEmission = true;
		public float startRotation;
		/// <summary>Host view: particles emitted by Emit.</summary>
		public int particleCount;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Emit(int count) { particleCount += count; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				// Takes the first object tagged MainCamera and returns its Camera whether enabled
				// or not, or null if it has none; Unity returns the first enabled camera with that
				// tag.
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public static Camera mainCamera { get { return main; } }

		float Focal { get { return Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		/// <summary>Plain perspective projection: pixels from the bottom left, z the depth.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			// Ignores rect, so points map over the whole screen, where Unity maps them into the
			// camera's viewport rect.
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (v.z == 0) return new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			return new Vector3(Screen.width / 2f + v.x / v.z * Focal, Screen.height / 2f + v.y / v.z * Focal, v.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3((position.x - Screen.width / 2f) / Focal, (position.y - Screen.height / 2f) / Focal, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class Texture : Object
	{
		int w = 64, h = 64;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	/// <summary>Blank placeholder image.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0, 0);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material shared;
		bool instanced;

		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

		/// <summary>The renderer's own material: a copy of the shared one made on first use.</summary>
		public Material material
		{
			get
			{
				if (!instanced)
				{
					Material m = new Material();
					// The copy takes only the texture and name, so offsets set on the shared
					// material start at zero here, unlike Unity, whose copy keeps every property.
					if (shared != null) { m.mainTexture = shared.mainTexture; m.name = shared.name; }
					shared = m;
					instanced = true;
				}
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Font : Object { }

	public class GUIText : GUIElement
	{
		public string text = "";
		public Font font;
		public Material material;
		public Vector2 pixelOffset;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static float fogStartDistance;
		public static float fogEndDistance = 300;
	}
}
