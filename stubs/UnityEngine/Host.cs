// Plain stand-in of what the Unity host does for the scripts: the frame step (messages, Invoke,
// coroutines, trigger contacts), Instantiate and Destroy, Resources and scenes registered by the
// host program, input set by the host; with Time, Input, Screen, Application, Debug, Resources and
// SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The host program's side: it registers scenes and prefabs, sets input and steps frames.
	/// </summary>
	public static class Host
	{
		class Call
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
			public int frame;
		}

		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<string, Func<Object>> prefabBuilders = new Dictionary<string, Func<Object>> ();
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static List<Call> calls = new List<Call> ();
		static List<Routine> routines = new List<Routine> ();
		static HashSet<long> contacts = new HashSet<long> ();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode> ();
		static string pendingScene;
		static int busy, buildingAsset, frame;
		static bool buildingScene, mouseHeld;
		static double now;
		internal static string activeScene = "";

		/// <summary>Raised once a frame after Update and FixedUpdate (tweens run here).</summary>
		public static event Action Tick;

		public static void RegisterScene (string name, Action build)
		{
			scenes [name] = build;
		}

		/// <summary>The builder runs once, on the first Resources.Load of the path; what it makes is an asset.</summary>
		public static void RegisterPrefab (string path, Func<Object> build)
		{
			prefabBuilders [path] = build;
		}

		public static void Load (string name, Action build)
		{
			RegisterScene (name, build);
			SceneManager.LoadScene (name);
		}

		/// <summary>Sets a serialized field, private ones included, as a scene or prefab file would.</summary>
		public static T Set<T> (this T target, string field, object value) where T : Object
		{
			Type t = target.GetType ();
			FieldInfo f;
			while ((f = t.GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null) {
				t = t.BaseType;
			}
			f.SetValue (target, f.FieldType.IsEnum ? Enum.ToObject (f.FieldType, value) : value);
			return target;
		}

		public static void SetMouse (Vector3 position, bool held)
		{
			Input.mousePosition = position;
			mouseHeld = held;
		}

		public static void KeyUp (KeyCode key)
		{
			pendingKeys.Add (key);
		}

		public static void SetFocus (bool focus)
		{
			foreach (MonoBehaviour b in Live ()) {
				Invoke (b, "OnApplicationFocus", focus, true);
			}
		}

		public static void Run (float seconds, float deltaTime = 0.02f)
		{
			for (int i = Mathf.RoundToInt (seconds / deltaTime); i > 0; i--) {
				Step (deltaTime);
			}
		}

		public static void Step (float deltaTime = 0.02f)
		{
			busy++;
			try {
				frame++;
				Time.deltaTime = deltaTime * Time.timeScale;
				now += Time.deltaTime;
				Input.down = mouseHeld && !Input.held;
				Input.up = !mouseHeld && Input.held;
				Input.held = mouseHeld;
				Input.keysUp = new HashSet<KeyCode> (pendingKeys);
				pendingKeys.Clear ();

				List<MonoBehaviour> live = Live ();
				foreach (MonoBehaviour b in live) {
					if (b.isOn && !b.started) {
						b.started = true;
						Invoke (b, "Start", null, false);
					}
				}
				// Each live behaviour gets Update and then FixedUpdate once per frame, and
				// LateUpdate is never sent. Unity runs FixedUpdate on its own fixed timestep, zero
				// or more times a frame, before Update, and sends LateUpdate after Update.
				foreach (string message in new[] { "Update", "FixedUpdate" }) {
					foreach (MonoBehaviour b in live) {
						if (b.isOn && b.started) {
							Invoke (b, message, null, false);
						}
					}
				}
				try {
					if (Tick != null) {
						Tick ();
					}
				} catch (Exception e) {
					Debug.LogException (e);
				}
				// Trigger entries are sent after Update here, whereas Unity sends them from the
				// physics step, which runs before Update.
				Contacts ();
				RunCalls ();
				RunRoutines ();
				// OnGUI is called once a frame here; Unity calls it once or more a frame, once for
				// each GUI event such as layout and repaint.
				foreach (MonoBehaviour b in Live ()) {
					Invoke (b, "OnGUI", null, false);
				}
			} finally {
				Input.keysUp.Clear ();
				Exit ();
			}
		}

		/// <summary>Clears every object, scene, prefab, pending call, pref and input, for a new run.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			scenes.Clear ();
			prefabBuilders.Clear ();
			prefabs.Clear ();
			calls.Clear ();
			routines.Clear ();
			contacts.Clear ();
			pendingKeys.Clear ();
			pendingScene = null;
			activeScene = "";
			busy = buildingAsset = frame = 0;
			buildingScene = mouseHeld = false;
			now = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.held = Input.down = Input.up = false;
			Input.mousePosition = Vector3.zero;
			Screen.width = 1024;
			Screen.height = 768;
			PlayerPrefs.DeleteAll ();
		}

		internal static void Register (GameObject go)
		{
			go.isAsset = buildingAsset > 0;
			objects.Add (go);
		}

		internal static IEnumerable<GameObject> SceneObjects ()
		{
			return objects.Where (go => !go.isAsset && go.activeInHierarchy).ToList ();
		}

		static List<MonoBehaviour> Live ()
		{
			return SceneObjects ().SelectMany (go => go.components.OfType<MonoBehaviour> ()).Where (b => b.isOn).ToList ();
		}

		#region Messages
		internal static void RefreshTree (GameObject go)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour> ().ToList ()) {
				Refresh (b);
			}
			foreach (Transform child in go.transform.children.ToList ()) {
				RefreshTree (child.gameObject);
			}
		}

		/// <summary>Awake on first activation, then OnEnable or OnDisable as the component turns on or off.</summary>
		internal static void Refresh (Behaviour b)
		{
			if (b.destroyed || b.gameObject.isAsset || buildingScene) {
				return;
			}
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken) {
				b.awoken = true;
				Invoke (b, "Awake", null, false);
			}
			bool on = active && b.enabled && !b.destroyed;
			if (on && !b.isOn) {
				b.isOn = true;
				Invoke (b, "OnEnable", null, false);
			} else if (!on && b.isOn) {
				b.isOn = false;
				Invoke (b, "OnDisable", null, false);
			}
		}

		internal static void Send (GameObject go, string method, object value, bool withValue)
		{
			if (go.activeInHierarchy) {
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ()) {
					Invoke (b, method, value, withValue);
				}
			}
		}

		/// <summary>Calls a message by name, private ones and base classes' included; an exception is logged.</summary>
		static void Invoke (Component target, string method, object value, bool withValue)
		{
			if (!(target is MonoBehaviour) || target.destroyed) {
				return;
			}
			MethodInfo m = FindMethod (target.GetType (), method);
			if (m == null) {
				return;
			}
			busy++;
			try {
				m.Invoke (target, m.GetParameters ().Length == 0 ? null : new[] { withValue ? value : null });
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			} finally {
				Exit ();
			}
		}

		static MethodInfo FindMethod (Type type, string method)
		{
			string key = type.FullName + "." + method;
			MethodInfo found;
			if (!methods.TryGetValue (key, out found)) {
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == method && m.GetParameters ().Length <= 1);
				}
				methods [key] = found;
			}
			return found;
		}

		static void Exit ()
		{
			if (--busy == 0) {
				while (pendingScene != null) {
					LoadPending ();
				}
			}
		}
		#endregion

		#region Invoke and coroutines
		internal static void AddInvoke (MonoBehaviour target, string method, float delay, float repeat)
		{
			calls.Add (new Call { target = target, method = method, due = now + delay, repeat = repeat });
		}

		internal static void CancelInvoke (MonoBehaviour target, string method)
		{
			calls.RemoveAll (c => c.target == target && (method == null || c.method == method));
		}

		/// <summary>Due calls run even on an inactive object, as in Unity; a destroyed one drops them.</summary>
		static void RunCalls ()
		{
			foreach (Call c in calls.Where (c => c.due <= now + 1e-6).OrderBy (c => c.due).ToList ()) {
				if (!calls.Contains (c)) {
					continue;
				}
				if (c.repeat > 0) {
					c.due += c.repeat;
				} else {
					calls.Remove (c);
				}
				if (c.target) {
					Invoke (c.target, c.method, null, false);
				}
			}
			calls.RemoveAll (c => !c.target);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, body = body };
			if (Advance (r)) {
				routines.Add (r);
			}
			return new Coroutine ();
		}

		static bool Advance (Routine r)
		{
			bool more;
			busy++;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Debug.LogException (e);
				more = false;
			} finally {
				Exit ();
			}
			if (more) {
				// Any other yielded value, a nested Coroutine included, only waits for the next
				// frame here; Unity waits for a yielded coroutine to finish first.
				WaitForSeconds wait = r.body.Current as WaitForSeconds;
				r.frame = frame;
				r.wake = now + (wait != null ? wait.seconds : 0);
			}
			return more;
		}

		/// <summary>A coroutine resumes no earlier than the next frame and stops with its object.</summary>
		static void RunRoutines ()
		{
			foreach (Routine r in routines.ToList ()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove (r);
				} else if (r.frame < frame && r.wake <= now + 1e-6 && !Advance (r)) {
					routines.Remove (r);
				}
			}
		}
		#endregion

		#region Physics
		static void Contacts ()
		{
			List<Collider2D> colliders = SceneObjects ().SelectMany (go => go.components.OfType<Collider2D> ()).Where (c => c.enabled).ToList ();
			HashSet<long> touching = new HashSet<long> ();
			List<Collider2D[]> entered = new List<Collider2D[]> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					// Pairs need no Rigidbody2D, and only entering is reported: OnTriggerStay2D
					// and OnTriggerExit2D are never sent. Unity needs a Rigidbody2D on one side
					// and sends all three.
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Collider2D.Overlap (a, b)) {
						continue;
					}
					long key = (long)Math.Min (a.id, b.id) << 32 | (uint)Math.Max (a.id, b.id);
					touching.Add (key);
					if (!contacts.Contains (key)) {
						entered.Add (new[] { a, b });
					}
				}
			}
			contacts = touching;
			foreach (Collider2D[] pair in entered) {
				if (pair [0] && pair [1]) {
					Send (pair [0].gameObject, "OnTriggerEnter2D", pair [1], true);
					Send (pair [1].gameObject, "OnTriggerEnter2D", pair [0], true);
				}
			}
		}

		internal static IEnumerable<Collider2D> Colliders (Vector2 point, float radius, int layerMask)
		{
			return SceneObjects ().Where (go => (layerMask & 1 << go.layer) != 0)
				.SelectMany (go => go.components.OfType<Collider2D> ())
				.Where (c => c.enabled && c.Hits (point, radius));
		}
		#endregion

		#region Objects
		/// <summary>Clones the whole hierarchy, copying serialized fields and re-pointing inner references.</summary>
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) {
				throw new ArgumentException ("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields (pair.Key, pair.Value, typeof(Component), map);
				}
			}
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			if (!copy.isAsset && !buildingScene) {
				RefreshTree (copy);
			}
			return map [original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.SetParent (parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where (c => !(c is Transform) && !c.destroyed)) {
				Component clone = (Component)Activator.CreateInstance (c.GetType (), true);
				clone.gameObject = go;
				go.components.Add (clone);
				map [c] = clone;
			}
			foreach (Transform child in source.transform.children) {
				CloneTree (child.gameObject, go.transform, map);
			}
			return go;
		}

		static void CopyFields (object source, object target, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType (); t != stop && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsInitOnly && !f.IsDefined (typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined (typeof(SerializeFieldAttribute))) && Serializable (f.FieldType)) {
						f.SetValue (target, CopyValue (f.GetValue (source), map));
					}
				}
			}
		}

		static bool Serializable (Type t)
		{
			if (t.IsArray) {
				return Serializable (t.GetElementType ());
			}
			if (t.IsGenericType) {
				return t.GetGenericTypeDefinition () == typeof(List<>) && Serializable (t.GetGenericArguments () [0]);
			}
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom (t)
			|| t.IsDefined (typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom (t) && t.Namespace != "System";
		}

		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			Object unityObject = value as Object;
			if (unityObject != null) {
				Object mapped;
				return map.TryGetValue (unityObject, out mapped) ? mapped : value;
			}
			if (value is Array) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance (value.GetType ().GetElementType (), source.Length);
				for (int i = 0; i < source.Length; i++) {
					copy.SetValue (CopyValue (source.GetValue (i), map), i);
				}
				return copy;
			}
			if (value is IList) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in (IList)value) {
					copy.Add (CopyValue (item, map));
				}
				return copy;
			}
			if (value == null || value.GetType ().IsValueType || value is string) {
				return value;
			}
			object nested = Activator.CreateInstance (value.GetType (), true);
			CopyFields (value, nested, typeof(object), map);
			return nested;
		}

		internal static void Destroy (Object obj)
		{
			if (!obj) {
				return;
			}
			// Destruction takes effect at once here and OnDestroy is never sent; Unity delays
			// Destroy until the end of the current frame and then sends OnDestroy.
			GameObject go = obj as GameObject;
			if (go != null) {
				go.active = false;
				RefreshTree (go);
				MarkDestroyed (go);
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove (go.transform);
				}
				return;
			}
			Behaviour b = obj as Behaviour;
			if (b != null && b.isOn) {
				b.isOn = false;
				Invoke (b, "OnDisable", null, false);
			}
			obj.destroyed = true;
			Component c = obj as Component;
			if (c != null) {
				c.gameObject.components.Remove (c);
			}
		}

		static void MarkDestroyed (GameObject go)
		{
			go.destroyed = true;
			go.components.ForEach (c => c.destroyed = true);
			objects.Remove (go);
			go.transform.children.ForEach (child => MarkDestroyed (child.gameObject));
		}
		#endregion

		#region Resources and scenes
		internal static Object LoadAsset (string path)
		{
			Object asset;
			Func<Object> build;
			if (!prefabs.TryGetValue (path, out asset) && prefabBuilders.TryGetValue (path, out build)) {
				buildingAsset++;
				try {
					asset = prefabs [path] = build ();
				} finally {
					buildingAsset--;
				}
			}
			return asset;
		}

		/// <summary>A load asked for during a frame or a callback runs once that has finished.</summary>
		internal static void RequestScene (string name)
		{
			// The load runs as soon as the outermost frame or callback returns, within the same
			// frame, whereas Unity completes a LoadScene in the next frame.
			pendingScene = name;
			if (busy == 0) {
				busy++;
				Exit ();
			}
		}

		static void LoadPending ()
		{
			string name = pendingScene;
			pendingScene = null;
			busy++;
			try {
				foreach (GameObject go in objects.Where (go => !go.isAsset && go.transform.parent == null).ToList ()) {
					Destroy (go);
				}
				activeScene = name;
				Action build;
				if (!scenes.TryGetValue (name, out build)) {
					// By this point the current scene has already been destroyed; Unity logs an
					// error for a scene it can't load and leaves the current one in place.
					Debug.LogError ("Scene '" + name + "' couldn't be loaded because the host has not registered it.");
					return;
				}
				buildingScene = true;
				try {
					build ();
				} finally {
					buildingScene = false;
				}
				foreach (GameObject go in objects.Where (go => !go.isAsset).ToList ()) {
					go.components.OfType<Behaviour> ().ToList ().ForEach (Refresh);
				}
			} finally {
				Exit ();
			}
		}
		#endregion
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Input
	{
		internal static bool held, down, up;
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode> ();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButton (int button)
		{
			// Only the left button (0) is tracked here; Unity also reports the right and middle
			// buttons.
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && up;
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return keysUp.Contains (key);
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			return Host.LoadAsset (path);
		}
	}

	public enum LogType
	{
		Error,
		Log,
		Exception
	}

	public static class Application
	{
		public delegate void LogCallback (string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void Log (string condition, string stackTrace, LogType type)
		{
			Console.WriteLine (type == LogType.Log ? condition : type + ": " + condition);
			if (logMessageReceived != null) {
				logMessageReceived (condition, stackTrace, type);
			}
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL: " + url);
		}

		public static void LoadLevel (string name)
		{
			SceneManager.LoadScene (name);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Application.Log (message + "", "", LogType.Log);
		}

		public static void LogError (object message)
		{
			Application.Log (message + "", "", LogType.Error);
		}

		public static void LogException (Exception exception)
		{
			Application.Log (exception.GetType ().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
		}
	}

	public sealed class Coroutine
	{
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene ()
		{
			return new Scene { name = Host.activeScene };
		}

		public static void LoadScene (string sceneName)
		{
			Host.RequestScene (sceneName);
		}
	}
}
