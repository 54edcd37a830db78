// Stand-in for the Unity engine's object model (UnityEngine): objects, components, the transform
// hierarchy, MonoBehaviour messages and the frame loop. No renderer; the host (Player/ or a test)
// registers scene builders and steps frames through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy (Object obj, float t = 0) { EngineHost.Destroy (obj, t); }

		/// <summary>
		/// Only this conversion treats a destroyed object as false; no == is defined, so unlike
		/// Unity, a destroyed object is not equal to null.
		/// </summary>
		public static implicit operator bool (Object obj) { return obj != null && !obj.destroyed; }

		public static T Instantiate<T> (T original) where T : Object { return (T)EngineHost.Clone (original); }

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return EngineHost.SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool template;
		bool active = true;
		public Transform transform;

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			EngineHost.roots.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null ? !template : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			// Only Awake is sent on activation; Unity also sends OnEnable, and OnDisable when an
			// object is deactivated.
			if (activeInHierarchy)
				EngineHost.AwakeAll (this);
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			Attach (c);
			if (!EngineHost.building && activeInHierarchy)
				EngineHost.Awake (c);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T GetComponentInChildren<T> () { return transform.Descendants ().SelectMany (t => t.gameObject.components).OfType<T> ().FirstOrDefault (); }
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ())
				received |= EngineHost.Call (b, methodName, value, value != null);
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T GetComponentInParent<T> () { return gameObject.GetComponentInParent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { EngineHost.invokes.Add (new EngineHost.Pending (this, methodName, time)); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentT; }
			set { SetParent (value, true); }
		}

		public Vector3 position {
			// World position only adds up local positions; parent rotation and scale are ignored,
			// where Unity applies both.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public void SetParent (Transform p, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if (parentT != null)
				parentT.children.Remove (this);
			else
				EngineHost.roots.Remove (gameObject);
			parentT = p;
			if (p != null)
				p.children.Add (this);
			else if (!gameObject.template)
				EngineHost.roots.Add (gameObject);
			if (worldPositionStays)
				position = world;
			if (p != null)
				foreach (MonoBehaviour b in p.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
					EngineHost.Call (b, "OnTransformChildrenChanged", null, false);
			if (gameObject.activeInHierarchy)
				EngineHost.AwakeAll (gameObject);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Transform FindChild (string n) { return children.FirstOrDefault (c => c.gameObject.name == n); }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		internal IEnumerable<Transform> Descendants ()
		{
			yield return this;
			foreach (Transform c in children.ToArray ())
				foreach (Transform d in c.Descendants ())
					yield return d;
		}
	}

	/// <summary>
	/// The host's side of the stand-in: scene builders, frames, and what Unity does between them.
	/// </summary>
	public static class EngineHost
	{
		public class Pending
		{
			public object target;
			public string method;
			public float time;
			public Pending (object target, string method, float time) { this.target = target; this.method = method; this.time = time; }
		}

		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<Pending> invokes = new List<Pending> ();
		static List<Pending> destroys = new List<Pending> ();
		static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		internal static bool building, inFrame;
		static string pendingLevel;

		/// <summary>Runs once a frame after every Update (tweens hook in here).</summary>
		public static event Action frameUpdate;

		public static void RegisterScene (string sceneName, Action builder) { builders [sceneName] = builder; }

		public static IEnumerable<GameObject> SceneObjects ()
		{
			return roots.ToArray ().SelectMany (r => r.transform.Descendants ()).Select (t => t.gameObject);
		}

		/// <summary>Takes a built object out of the scene: a template for Instantiate.</summary>
		public static GameObject MakePrefab (GameObject go)
		{
			go.template = true;
			go.transform.SetParent (null, false);
			return go;
		}

		internal static void LoadLevel (string sceneName)
		{
			if (inFrame) {
				pendingLevel = sceneName;
				return;
			}
			foreach (GameObject g in SceneObjects ().ToArray ())
				g.destroyed = true;
			roots.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			Time.timeSinceLevelLoad = 0;
			building = true;
			try {
				builders [sceneName] ();
			} finally {
				building = false;
			}
			foreach (GameObject r in roots.ToArray ())
				if (r.activeInHierarchy)
					AwakeAll (r);
		}

		internal static void AwakeAll (GameObject go)
		{
			if (building)
				return;
			foreach (Transform t in go.transform.Descendants ())
				if (t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
						Awake (b);
		}

		internal static void Awake (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken)
				return;
			b.awoken = true;
			Call (b, "Awake", null, false);
		}

		internal static bool Call (object target, string name, object arg, bool withArg)
		{
			MethodInfo m = Find (target.GetType (), name, withArg ? 1 : 0);
			if (m == null)
				return false;
			object[] args = withArg ? new[] { Convert.ChangeType (arg, m.GetParameters () [0].ParameterType) } : null;
			try {
				m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		static MethodInfo Find (Type type, string name, int nArgs)
		{
			var key = (type, name, nArgs);
			if (!methods.TryGetValue (key, out MethodInfo found)) {
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == nArgs);
				methods [key] = found;
			}
			return found;
		}

		/// <summary>Runs what a button or a touch does: inside a frame, ending it as Unity would.</summary>
		public static void Dispatch (Action action)
		{
			inFrame = true;
			try {
				StartPending (Live ());
				action ();
			} finally {
				inFrame = false;
			}
			EndOfFrame (0);
		}

		public static void Step (int frames = 1)
		{
			for (int i = 0; i < frames; i++) {
				// Each frame lasts a fixed time scaled by timeScale, unlike Unity, which measures
				// real frame time.
				Time.deltaTime = Time.fixedFrame * Time.timeScale;
				Time.timeSinceLevelLoad += Time.deltaTime;
				inFrame = true;
				try {
					MonoBehaviour[] live = Live ();
					StartPending (live);
					foreach (MonoBehaviour b in live)
						if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
							Call (b, "Update", null, false);
					foreach (Pending p in Due (invokes, Time.deltaTime))
						if (!((MonoBehaviour)p.target).destroyed)
							Call (p.target, p.method, null, false);
					if (frameUpdate != null)
						frameUpdate ();
				} finally {
					inFrame = false;
				}
				EndOfFrame (Time.deltaTime);
			}
		}

		static void StartPending (MonoBehaviour[] live)
		{
			foreach (MonoBehaviour b in live)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call (b, "Start", null, false);
				}
		}

		static MonoBehaviour[] Live ()
		{
			return SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToArray ();
		}

		static List<Pending> Due (List<Pending> list, float dt)
		{
			List<Pending> due = new List<Pending> ();
			foreach (Pending p in list.ToArray ()) {
				p.time -= dt;
				if (p.time <= 0) {
					due.Add (p);
					list.Remove (p);
				}
			}
			return due;
		}

		static void EndOfFrame (float dt)
		{
			foreach (Pending p in Due (destroys, dt))
				Remove ((Object)p.target);
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel (level);
			}
		}

		internal static void Destroy (Object obj, float t)
		{
			if (obj == null)
				return;
			// Outside a frame, with no delay, the object goes at once; Unity always waits until
			// the end of the current frame.
			if (inFrame || t > 0)
				destroys.Add (new Pending (obj, null, t));
			else
				Remove (obj);
		}

		static void Remove (Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null) {
				obj.destroyed = true;
				Component c = obj as Component;
				if (c != null)
					c.gameObject.components.Remove (c);
				return;
			}
			if (go.destroyed)
				return;
			// No OnDestroy is sent to the removed components, unlike Unity.
			foreach (Transform t in go.transform.Descendants ()) {
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components)
					c.destroyed = true;
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove (go.transform);
			roots.Remove (go);
		}

		/// <summary>
		/// Object.Instantiate: copies the whole hierarchy and its components' fields, pointing
		/// references to objects inside the original at their copies.
		/// </summary>
		internal static Object Clone (Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CloneTree (src, null, map);
			building = wasBuilding;
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map);
			if (copy.activeInHierarchy)
				AwakeAll (copy);
			return map [original];
		}

		static GameObject CloneTree (GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (src.name);
			go.SetActive (src.activeSelf);
			map [src] = go;
			map [src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			if (parent != null)
				go.transform.SetParent (parent, false);
			foreach (Component c in src.components)
				if (!(c is Transform))
					map [c] = go.AddComponent (c.GetType ());
			foreach (Transform child in src.transform.children.ToArray ())
				CloneTree (child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, private ones too, where Unity's Instantiate copies
			// only serialized fields.
			for (Type t = from.GetType (); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue (to, Remap (f.GetValue (from), map));
			if (to is Behaviour b)
				b.enabled = ((Behaviour)from).enabled;
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue (o, out Object mapped))
				return mapped;
			if (value is Object[] array) {
				Array copy = Array.CreateInstance (array.GetType ().GetElementType (), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue (Remap (array [i], map), i);
				return copy;
			}
			// Other values, such as lists and arrays of other types, are shared with the original,
			// where Unity gives the copy its own serialized copies.
			return value;
		}
	}
}
