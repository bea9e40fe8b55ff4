// Stand-in for the Unity engine's runtime: the frame loop (a fixed 0.02 s of game time a frame), script messages,
// Invoke, coroutines, deferred Destroy, Instantiate, scene loading and resources. Engine has no Unity name: it is the
// engine's own loop, which the host drives (Step, Run, Press) and feeds (Scenes, SceneBuilder, Register, Build).
// Also Time, Input, KeyCode, Debug, PlayerPrefs, Resources and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 0.02f;
		/// <summary>Unity's build settings: the scene names in index order.</summary>
		public static List<string> Scenes = new List<string> ();
		/// <summary>Builds the objects of the named scene, as Unity reads a scene file.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>How many scenes have been loaded, reloads included.</summary>
		public static int loads { get; private set; }

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroyQueue = new List<Object> ();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		internal static event Action Updating;
		internal static KeyCode? pressed;
		internal static string loadedScene, pendingScene;
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour> ();
		static List<Coroutine> routines = new List<Coroutine> ();
		static List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>> ();
		static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo> ();
		static int building, frame;

		/// <summary>Runs a builder with Awake held back until it ends, as a scene file's fields are set before Awake.</summary>
		public static void Build (Action builder)
		{
			building++;
			try {
				builder ();
			} finally {
				if (--building == 0) {
					List<MonoBehaviour> woken = pendingAwake.ToList ();
					pendingAwake.Clear ();
					woken.ForEach (Wake);
				}
			}
		}

		/// <summary>Keeps an object as an asset: out of the scene, found by Resources.Load under the path.</summary>
		public static void Register (string path, Object asset)
		{
			resources [path] = asset;
			if (asset is GameObject) {
				Asset ((GameObject)asset);
			}
		}

		/// <summary>Takes an object and its children out of the scene, as a prefab that a script's field points at.</summary>
		public static void Asset (GameObject prefab)
		{
			foreach (GameObject g in GameObject.Tree (prefab, false)) {
				g.asset = true;
				objects.Remove (g);
			}
		}

		/// <summary>Unloads the scene and builds the named one at once, as Unity does at launch.</summary>
		public static void Load (string scene)
		{
			string listed = Scenes.FirstOrDefault (s => string.Equals (s, scene, StringComparison.OrdinalIgnoreCase));
			if (listed == null) {
				Debug.LogError ("Scene '" + scene + "' couldn't be loaded: it is not in the scene list");
				return;
			}
			objects.Where (g => g.transform.parent == null).ToList ().ForEach (Remove);
			Time.sinceLoad = 0;
			loadedScene = listed;
			loads++;
			Build (() => SceneBuilder (listed));
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / frameTime); i > 0; i--) {
				Step ();
			}
		}

		/// <summary>Holds the key down for one frame.</summary>
		public static void Press (KeyCode key)
		{
			pressed = key;
			Step ();
		}

		public static void Step ()
		{
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			Time.sinceLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.started && Ready (b))) {
				b.started = true;
				StartRoutine (b, Send (b, "Start") as IEnumerator);
			}
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.started)) {
				if (Ready (b)) {
					Send (b, "Update");
				}
			}
			foreach (var call in invokes.Where (c => c.Item3 <= Time.now + 1e-6).OrderBy (c => c.Item3).ToList ()) {
				invokes.Remove (call);
				if (!call.Item1.destroyed) {
					Send (call.Item1, call.Item2);
				}
			}
			foreach (Coroutine c in routines.ToList ()) {
				if (c.frame <= frame && c.until <= Time.now + 1e-6 && routines.Contains (c)) {
					Resume (c);
				}
			}
			if (Updating != null) {
				Updating ();
			}
			// Triggers are raised here, after Update, invokes and coroutines; Unity raises them in
			// its physics step, before Update.
			Physics.Triggers ();
			List<Object> dead = destroyQueue.ToList ();
			destroyQueue.Clear ();
			dead.ForEach (Remove);
			pressed = null;
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				Load (scene);
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return objects.ToList ().SelectMany (g => g.components.ToList ()).OfType<MonoBehaviour> ();
		}

		static bool Ready (MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static object Send (MonoBehaviour b, string message, params object[] args)
		{
			var key = Tuple.Create (b.GetType (), message, args.Length);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method)) {
				for (Type t = b.GetType (); method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == message && m.GetParameters ().Length == args.Length);
				}
				methods [key] = method;
			}
			try {
				return method == null ? null : method.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
				return null;
			}
		}

		internal static void Invoke (MonoBehaviour b, string method, float time)
		{
			invokes.Add (Tuple.Create (b, method, Time.now + time));
		}

		internal static void CancelInvoke (MonoBehaviour b, string method)
		{
			invokes.RemoveAll (i => i.Item1 == b && i.Item2 == method);
		}

		internal static Coroutine StartRoutine (MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (routine != null) {
				routines.Add (c);
				Resume (c);
			}
			return c;
		}

		static void Resume (Coroutine c)
		{
			bool more = false;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogException (e);
			}
			if (!more) {
				routines.Remove (c);
				return;
			}
			// Any yielded value other than WaitForSeconds, a nested coroutine or IEnumerator
			// included, waits just one frame here; Unity waits for a yielded coroutine to finish.
			var wait = c.routine.Current as WaitForSeconds;
			c.frame = frame + 1;
			c.until = wait == null ? 0 : Time.now + wait.seconds;
		}

		internal static void Added (Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null) {
				if (building > 0) {
					pendingAwake.Add (b);
				} else {
					Wake (b);
				}
			}
		}

		static void Wake (MonoBehaviour b)
		{
			if (!b.destroyed && !b.awoken && !b.gameObject.asset && b.gameObject.activeInHierarchy) {
				b.awoken = true;
				Send (b, "Awake");
				if (b.enabled && b.gameObject.activeInHierarchy) {
					Send (b, "OnEnable");
				}
			}
		}

		internal static void Activation (GameObject g, bool active)
		{
			if (g.asset) {
				return;
			}
			foreach (MonoBehaviour b in GameObject.Tree (g, true).SelectMany (o => o.components.ToList ()).OfType<MonoBehaviour> ()) {
				if (active && !b.awoken) {
					Wake (b);
				} else if (b.enabled && b.awoken) {
					Send (b, active ? "OnEnable" : "OnDisable");
				}
				if (!active) {
					routines.RemoveAll (c => c.owner == b);
				}
			}
		}

		internal static void Enabled (Behaviour behaviour, bool enabled)
		{
			var b = behaviour as MonoBehaviour;
			if (b != null && b.awoken && b.gameObject.activeInHierarchy) {
				Send (b, enabled ? "OnEnable" : "OnDisable");
			}
		}

		static void Remove (Object o)
		{
			var g = o as GameObject ?? (o as Transform)?.gameObject;
			if (o.destroyed || (g != null && g.asset)) {
				return;
			}
			if (g == null) {
				RemoveComponent ((Component)o);
				return;
			}
			foreach (Transform child in g.transform.children.ToList ()) {
				Remove (child.gameObject);
			}
			g.components.ToList ().ForEach (RemoveComponent);
			g.transform.SetParent (null, true);
			g.destroyed = true;
			objects.Remove (g);
		}

		static void RemoveComponent (Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null && b.awoken) {
				if (b.enabled && b.gameObject.activeInHierarchy) {
					Send (b, "OnDisable");
				}
				Send (b, "OnDestroy");
			}
			c.destroyed = true;
			c.gameObject.components.Remove (c);
			routines.RemoveAll (r => r.owner == c);
			invokes.RemoveAll (i => i.Item1 == c);
		}

		/// <summary>
		/// Copies an object with its children and components; a field that points inside the copied tree points at the
		/// copy, as Unity's Instantiate does. The copy wakes after all its fields are set.
		/// </summary>
		internal static Object Clone (Object original, Action<Transform> place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = null;
			Build (() => {
				copy = CopyTree (source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (var pair in map) {
					if (pair.Key is Component) {
						CopyFields (pair.Key, pair.Value, map);
					}
				}
				if (place != null) {
					place (copy.transform);
				}
			});
			return map [original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject (source.name) { tag = source.tag, active = source.active };
			map [source] = g;
			map [source.transform] = g.transform;
			g.transform.SetParent (parent, false);
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				map [c] = g.Attach (c.GetType ());
				Added (map [c] as Component);
			}
			foreach (Transform child in source.transform.children) {
				CopyTree (child.gameObject, g.transform, map);
			}
			return g;
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0) {
						continue;
					}
					// Every field not marked NonSerialized is copied, private ones without
					// SerializeField too, and a list or other non-array value keeps pointing at
					// the same instance as the original's; Unity copies only serialized fields and
					// gives the copy its own lists.
					object value = f.GetValue (from);
					Object target;
					if (value is Object && map.TryGetValue ((Object)value, out target)) {
						value = target;
					} else if (value is Object[]) {
						var items = (Object[])((Object[])value).Clone ();
						for (int i = 0; i < items.Length; i++) {
							if (items [i] != null && map.TryGetValue (items [i], out target)) {
								items [i] = target;
							}
						}
						value = items;
					}
					f.SetValue (to, value);
				}
			}
		}
	}

	public static class Time
	{
		internal static double now, sinceLoad;

		public static float time { get { return (float)now; } }

		public static float deltaTime { get; internal set; }

		public static float timeScale = 1;

		public static float timeSinceLevelLoad { get { return (float)sinceLoad; } }
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.pressed == key;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}

		public static void LogException (Exception e)
		{
			Console.WriteLine (e.GetType ().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split ('\n') [0].Trim ());
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and end with the process, and only ints are kept; Unity's
		/// PlayerPrefs persist on disk.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static bool HasKey (string key) { return values.ContainsKey (key); }

		public static int GetInt (string key) { return HasKey (key) ? values [key] : 0; }

		public static void SetInt (string key, int value) { values [key] = value; }
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			Object found;
			return Engine.resources.TryGetValue (path, out found) ? found : null;
		}

		public static T Load<T> (string path) where T : Object
		{
			return Load (path) as T;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.Scenes.IndexOf (Engine.loadedScene); } }

		public static string loadedLevelName { get { return Engine.loadedScene; } }

		public static void LoadLevel (string name)
		{
			Engine.pendingScene = name;
		}

		public static void LoadLevel (int index)
		{
			LoadLevel (Engine.Scenes [index]);
		}
	}
}
