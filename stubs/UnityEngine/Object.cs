// Stand-in for the Unity engine (not Unity): the object model, messages and Instantiate, written
// for this project's scripts. Unity itself can't be had here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string objName;
		internal bool destroyed;

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.name : objName; }
			set { if (this is Component) ((Component)this).gameObject.name = value; else objName = value; }
		}

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if (Dead(x) || Dead(y)) return Dead(x) && Dead(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object o) { return !Dead(o); }

		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			GameObject root = original is Component ? ((Component)original).gameObject : (GameObject)original;
			return Instantiate(original, root.transform.position, root.transform.rotation);
		}

		/// <summary>Copies the GameObject (with its children and components) that original is or
		/// belongs to; references inside the copied tree point to the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject root = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(root, null, map);
			copy.name = root.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
					if (pair.Key is Animation) ((Animation)pair.Value).CopyClips((Animation)pair.Key);
				}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			Transform t = copy.transform;
			map[source.transform] = t;
			if (parent != null) t.SetParentLocal(parent);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, t, map);
			return copy;
		}

		// Copies what Unity would serialize: public fields (and [SerializeField] ones) of plain
		// types, engine objects, and arrays or lists of them. Other fields keep the values that
		// the copy's constructor gave them.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
					// Unity also copies fields whose type is a class or struct marked
					// [Serializable], copying it value by value. This stub skips them unless they
					// are structs in the UnityEngine namespace.
					if (!Serializable(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static bool Plain(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine");
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Plain(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Plain(t.GetGenericArguments()[0]);
			return Plain(t);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			if (v is Array)
			{
				var a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				var list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) list.Add(CopyValue(e, map));
				return list;
			}
			return v;
		}

		/// <summary>Removes the object after this frame's updates (at once outside a frame).</summary>
		public static void Destroy(Object obj)
		{
			if (Dead(obj)) return;
			if (Scene.inFrame) Scene.toDestroy.Add(obj);
			else Scene.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			// Unity applies DontDestroyOnLoad only to root objects, or to components on them. For
			// a child it logs a warning and does nothing. This stub instead marks the child's
			// root, so that root and all its children survive a level load.
			go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool keepOnLoad;
		internal bool isPrefab;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.go = this;
			components.Add(t);
			Scene.objects.Add(this);
		}

		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type type in types) AddComponent(type);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }

		/// <summary>Active in the scene: itself and every parent active, and not a prefab.</summary>
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelf || t.gameObject.isPrefab || t.gameObject.destroyed) return false;
				return true;
			}
		}

		/// <summary>
		/// Unity calls OnEnable or OnDisable on the object's behaviours when its active state
		/// changes. This stub only sets the flag, so those messages are never sent.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>
		/// Unity calls Awake, and OnEnable if the object is active, on the new component before
		/// AddComponent returns. This stub only constructs it and appends it to the list; it never
		/// calls Awake or OnEnable. Clones made by Instantiate, which are built through this
		/// method, get no Awake either.
		/// </summary>
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in transform.children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// Unity throws an exception for a tag that is not defined in the project. This stub has no
		/// tag list, so an undefined tag just matches nothing and gives null.
		/// FindGameObjectsWithTag likewise gives an empty array.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Scene.objects)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, Messages.None, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, Messages.None, options, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, options, false); }
		public void BroadcastMessage(string methodName) { Messages.Send(this, methodName, Messages.None, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, object parameter) { Messages.Send(this, methodName, parameter, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, Messages.None, options, true); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Messages.Send(this, methodName, parameter, options, true); }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }

		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public Collider collider { get { return go.collider; } }
		public GUIText guiText { get { return go.guiText; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public Renderer renderer { get { return go.renderer; } }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool isEnabled = true;
		/// <summary>
		/// Setting enabled in Unity calls OnEnable or OnDisable on the behaviour. In this stub it
		/// only flips the stored flag, which the frame loop reads before calling Start and Update.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waitFor;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Runs the routine up to its first yield now; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = this };
			Scene.Step(c);
			if (!c.done) Scene.coroutines.Add(c);
			return c;
		}
	}

	/// <summary>Unity's SendMessage and BroadcastMessage: by method name, on every
	/// MonoBehaviour of the object (and, broadcast, of its active descendants).</summary>
	static class Messages
	{
		internal static readonly object None = new object();
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (cache.TryGetValue((type, name), out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition() && SameParams(o, m)))
						list.Add(m);
			return cache[(type, name)] = list.ToArray();
		}

		static bool SameParams(MethodInfo a, MethodInfo b)
		{
			var pa = a.GetParameters(); var pb = b.GetParameters();
			return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
		}

		static bool Numeric(Type t)
		{
			return t == typeof(int) || t == typeof(float) || t == typeof(double) || t == typeof(long) || t == typeof(short) || t == typeof(byte);
		}

		static bool Fits(Type p, object value)
		{
			if (value == null) return !p.IsValueType;
			return p.IsInstanceOfType(value) || (Numeric(p) && Numeric(value.GetType()));
		}

		static object Convert(Type p, object value)
		{
			if (value == null || p.IsInstanceOfType(value)) return value;
			double d = System.Convert.ToDouble(value);
			if (p == typeof(float)) return (float)d;
			if (p == typeof(double)) return d;
			if (p == typeof(long)) return (long)d;
			if (p == typeof(short)) return (short)d;
			if (p == typeof(byte)) return (byte)d;
			return (int)d;
		}

		/// <summary>Calls the method on one behaviour; false when it has none that takes the call.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo[] ms = Find(b.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo pick = null;
			if (value != None) pick = Array.Find(ms, m => m.GetParameters().Length == 1 && Fits(m.GetParameters()[0].ParameterType, value));
			if (pick == null) pick = Array.Find(ms, m => m.GetParameters().Length == 0);
			if (pick == null)
			{
				Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": calling it with " + (value == None ? "no parameters" : "a " + value.GetType().Name) + " does not fit");
				return true;
			}
			object[] args = pick.GetParameters().Length == 0 ? null : new[] { Convert(pick.GetParameters()[0].ParameterType, value) };
			Invoke(b, pick, args);
			return true;
		}

		/// <summary>Calls the method; one that yields runs as a coroutine, as in Unity.</summary>
		internal static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			object routine;
			try { routine = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
			if (routine is IEnumerator) b.StartCoroutine((IEnumerator)routine);
		}

		internal static void Send(GameObject go, string name, object value, SendMessageOptions options, bool broadcast)
		{
			if (broadcast && !go.activeInHierarchy) return;
			bool received = Deliver(go, name, value, broadcast);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError((broadcast ? "BroadcastMessage " : "SendMessage ") + name + " has no receiver!");
		}

		static bool Deliver(GameObject go, string name, object value, bool broadcast)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Call((MonoBehaviour)c, name, value)) received = true;
			if (broadcast)
				foreach (Transform child in go.transform.children.ToArray())
					if (child.gameObject.activeSelf && !child.gameObject.destroyed && Deliver(child.gameObject, name, value, true)) received = true;
			return received;
		}
	}
}
