// Stand-in for the Unity 4 engine (UnityEngine): objects, components and the frame loop.
// It is not the engine and draws nothing. It gives the game's scripts the life cycle they rely on:
// objects built for a scene get Awake and OnEnable when the scene is loaded, Start before their first
// Update; later objects get Awake at once; a frame runs Update, the coroutines, LateUpdate and OnGUI.
// Engine is the host's side of it (the part a scene file and the player would drive); the scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		// There is one scene, so nothing is ever unloaded.
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type) { return Engine.Find(type); }

		/// <summary>
		/// Only a GameObject can be copied here, and any other Object fails the cast, whereas Unity
		/// also instantiates a component by copying its whole GameObject.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original); }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// This gives the bare name, while Unity's ToString adds the type in brackets after it.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene = true;

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			// Turning an object off sends no OnDisable in this stub, unlike Unity.
			if (value) Engine.Activated(this);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}
	}

	public class Component : Object
	{
		internal bool isEnabled = true;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		// The Unity 4 shortcuts to a sibling component.
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	/// <summary>Position without rotation or scale: a child's position is its parent's plus its own.</summary>
	public class Transform : Component
	{
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				var mb = this as MonoBehaviour;
				// Disabling a behaviour sends no OnDisable here, unlike Unity.
				if (value && mb != null && mb.awoken && gameObject.activeInHierarchy) Engine.Send(mb, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int lastFrame;
		internal float resumeAt;
		internal Coroutine waitingOn;
	}

	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Component> scene = new List<Component>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static bool loading = true;
		static int frame;

		/// <summary>Ends the scene: every object is destroyed and time, input and the platform start over.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) Destroy(go);
			objects.Clear();
			scene.Clear();
			coroutines.Clear();
			loading = true;
			Time.Reset();
			Input.EndFrame();
			GUI.EndFrame();
			Application.quitRequested = false;
			Social.Reset();
		}

		/// <summary>Takes a built object out of the scene, as a prefab asset: it gets no messages.</summary>
		public static GameObject AsPrefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (var c in go.components) scene.Remove(c);
			foreach (var child in go.transform.children) AsPrefab(child.gameObject);
			return go;
		}

		/// <summary>Loads the built scene: Awake, then OnEnable, for every active behaviour, in the order they were built.</summary>
		public static void LoadScene()
		{
			loading = false;
			Time.timeSinceLevelLoad = 0f;
			foreach (var c in scene.ToArray())
				if (c is MonoBehaviour mb && !mb.awoken && c.gameObject.activeInHierarchy) Awake(mb);
		}

		/// <summary>One frame of realSeconds: Start where due, then Update, the coroutines, LateUpdate and OnGUI.</summary>
		public static void Frame(float realSeconds)
		{
			frame++;
			foreach (var mb in Live())
				if (!mb.started) { mb.started = true; Send(mb, "Start"); }
			Time.Advance(realSeconds);
			foreach (var mb in Live()) if (mb.started) Send(mb, "Update");
			foreach (var co in coroutines.ToArray()) Resume(co);
			coroutines.RemoveAll(co => co.done);
			foreach (var mb in Live()) if (mb.started) Send(mb, "LateUpdate");
			foreach (var mb in Live()) if (mb.started) Send(mb, "OnGUI");
			Input.EndFrame();
			GUI.EndFrame();
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (var c in scene)
				if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && mb.isEnabled && mb.gameObject.activeInHierarchy) list.Add(mb);
			return list;
		}

		internal static void Added(Component c)
		{
			if (!c.gameObject.inScene) return;
			scene.Add(c);
			if (!loading && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Awake(mb);
		}

		internal static void Activated(GameObject go)
		{
			if (loading || !go.inScene || !go.activeInHierarchy) return;
			foreach (var c in go.components)
			{
				if (!(c is MonoBehaviour mb)) continue;
				if (!mb.awoken) Awake(mb);
				else if (mb.isEnabled) Send(mb, "OnEnable");
			}
			foreach (var child in go.transform.children) Activated(child.gameObject);
		}

		static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Send(mb, "Awake");
			if (mb.isEnabled) Send(mb, "OnEnable");
		}

		/// <summary>Calls a message method of a script, as the engine does; what it throws is logged and the frame goes on.</summary>
		internal static void Send(MonoBehaviour mb, string message)
		{
			var key = (mb.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
			{
				for (var t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method == null || mb.destroyed) return;
			try { method.Invoke(mb, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static Object Find(Type type)
		{
			foreach (var c in scene)
				if (!c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) return c;
			return null;
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			// The object goes at once and gets no OnDisable or OnDestroy, whereas Unity defers
			// destruction to the end of the frame and sends those messages.
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				objects.Remove(go);
				foreach (var c in go.components) { c.destroyed = true; scene.Remove(c); }
				foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				scene.Remove(c);
			}
		}

		//------------------------------------------------------------------ Instantiate

		/// <summary>
		/// Copies the prefab's whole tree: new components (their field initializers run), the public
		/// fields copied over, and every reference into the prefab pointed at the copy's own part.
		/// </summary>
		internal static GameObject Instantiate(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(original, map);
			foreach (var pair in map)
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			Register(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			// The copy keeps the prefab's name, while Unity appends "(Clone)".
			var go = new GameObject(src.name);
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (var child in src.transform.children)
				CloneTree(child.gameObject, map).transform.parent = go.transform;
			return go;
		}

		static void Register(GameObject go)
		{
			foreach (var c in go.components.ToArray()) Added(c);
			foreach (var child in go.transform.children.ToArray()) Register(child.gameObject);
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			to.isEnabled = from.isEnabled;
			// Only public fields are copied, so private fields marked SerializeField keep their
			// initializer values, unlike Unity, which copies them too.
			for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object o) return map.TryGetValue(o, out var mine) ? mine : o;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				var copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
				foreach (var f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			return value;
		}

		//------------------------------------------------------------------ Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			if (co.done || co.lastFrame == frame) return;
			// A coroutine ends here only when its owner is destroyed, while Unity also stops it
			// when the owner's GameObject is deactivated.
			if (co.owner.destroyed) { co.done = true; return; }
			if (co.waitingOn != null && !co.waitingOn.done) return;
			if (Time.time < co.resumeAt) return;
			Step(co);
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = frame;
			co.waitingOn = null;
			co.resumeAt = 0f;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.LogException(e);
				return;
			}
			// Only WaitForSeconds and a Coroutine make a routine wait, so any other yield,
			// WaitForFixedUpdate included, resumes on the next frame rather than after the physics
			// step.
			if (co.routine.Current is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
			else if (co.routine.Current is Coroutine inner) co.waitingOn = inner;
		}
	}
}
