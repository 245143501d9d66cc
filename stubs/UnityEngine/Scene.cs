// Stand-in for the Unity engine: the host's part. Scene runs frames (rigidbodies, Start, Update,
// coroutines, end of frame, removals), copies objects for Instantiate, keeps prefabs out of the
// scene, loads the scene again and empties everything between runs. The example and the tests
// call it; the scripts don't.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Scene {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(GameObject go, float at)> removals = new List<(GameObject, float)>();
		internal static List<Routine> coroutines = new List<Routine>();
		static int frame;
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		internal class Routine {
			public MonoBehaviour owner; public IEnumerator it; public object wait; public float until; public int frame;
		}

		/// <summary>Empties the scene and resets time, input, saved prefs, resources and level requests.</summary>
		public static void Reset() {
			foreach (var g in objects) g.destroyed = true;
			objects.Clear(); removals.Clear(); coroutines.Clear();
			frame = 0; Time.time = 0; Time.deltaTime = 0;
			Input.mousePosition = Vector3.zero; Input.mouseDown = false; Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
			PlayerPrefs.values.Clear(); Resources.assets.Clear();
			Application.requested = null; Handheld.vibrations = 0;
		}

		/// <summary>
		/// Loads the scene again once Application.LoadLevel takes effect: every object is removed but
		/// the prefabs and those kept with DontDestroyOnLoad, with their coroutines and pending removals.
		/// </summary>
		public static void Load() {
			foreach (var g in objects.Where(g => !Kept(g))) g.destroyed = true;
			objects.RemoveAll(g => g.destroyed);
			removals.RemoveAll(r => r.go.destroyed);
			coroutines.RemoveAll(c => !c.owner.alive);
			Application.requested = null;
		}
		static bool Kept(GameObject g) => g.asset || g.kept || g.transform.parent is Transform p && Kept(p.gameObject);

		/// <summary>Takes a prefab out of the scene: it is an asset until Instantiate copies it.</summary>
		public static GameObject Asset(GameObject go) { go.asset = true; return go; }

		/// <summary>Runs one frame of deltaTime seconds.</summary>
		public static void Frame(float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			// Bodies move once per frame by that frame's deltaTime rather than in Unity's fixed
			// steps. No FixedUpdate, LateUpdate or OnDisable is ever called here, only Start,
			// Update and coroutines.
			foreach (var rb in Live().Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null)) {
				rb.transform.position += rb.velocity * deltaTime;
				rb.velocity *= Math.Max(0, 1 - rb.drag * deltaTime);
			}
			var bs = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in bs.Where(Runs).Where(b => !b.started).ToList()) { b.started = true; Call(b, "Start"); }
			foreach (var b in bs) if (b.started && Runs(b)) Call(b, "Update");
			Resume(false);
			Resume(true);
			Input.mouseDown = false;
			foreach (var r in removals.Where(r => r.at <= Time.time).ToList()) { removals.Remove(r); Remove(r.go); }
			objects.RemoveAll(g => g.destroyed);
		}

		/// <summary>Runs frames of deltaTime until seconds have passed.</summary>
		public static void Run(float seconds, float deltaTime = 0.02f) {
			for (float end = Time.time + seconds - deltaTime / 2; Time.time < end;) Frame(deltaTime);
		}

		static bool Runs(Behaviour b) => b.alive && b.enabled && b.gameObject.activeInHierarchy;

		internal static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

		static void Remove(GameObject go) {
			if (go.destroyed) return;
			go.transform.parent?.children.Remove(go.transform);
			Mark(go);
			coroutines.RemoveAll(c => !c.owner.alive);
		}
		static void Mark(GameObject go) { go.destroyed = true; foreach (var c in go.transform.children) Mark(c.gameObject); }

		internal static void Wake(GameObject go) {
			foreach (var c in go.components.ToList()) Wake(c);
			foreach (var t in go.transform.children.ToList()) if (t.gameObject.activeSelf) Wake(t.gameObject);
		}
		internal static void Wake(Component c) {
			if (!(c is Behaviour b)) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled) Call(b, "OnEnable");
		}

		internal static MethodInfo Method(Type type, string name, bool coroutine = false) {
			if (methods.TryGetValue((type, name, coroutine), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && (!coroutine || m.ReturnType == typeof(IEnumerator)));
			return methods[(type, name, coroutine)] = found;
		}
		static void Call(Behaviour b, string name) => Method(b.GetType(), name)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

		internal static void Run(MonoBehaviour owner, IEnumerator it) {
			var r = new Routine { owner = owner, it = it };
			if (Step(r)) coroutines.Add(r);
		}
		static bool Step(Routine r) {
			if (!r.it.MoveNext()) return false;
			r.wait = r.it.Current;
			r.frame = frame;
			if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
			return true;
		}
		static void Resume(bool endOfFrame) {
			foreach (var r in coroutines.ToList()) {
				if (!coroutines.Contains(r)) continue;
				if (!r.owner.alive || !r.owner.gameObject.activeInHierarchy) { coroutines.Remove(r); continue; }
				bool due = endOfFrame ? r.wait is WaitForEndOfFrame && r.frame <= frame
					: !(r.wait is WaitForEndOfFrame) && r.frame < frame && (!(r.wait is WaitForSeconds) || Time.time >= r.until);
				if (due && !Step(r)) coroutines.Remove(r);
			}
		}

		/// <summary>
		/// Only public instance fields are carried over, with references into the copied tree
		/// remapped. Non-public state starts at defaults even where Unity would copy it. A public
		/// List stays shared between original and copy instead of being duplicated, because Map
		/// copies arrays only.
		/// </summary>
		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation) {
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var root = Clone((GameObject)original, null, map);
			root.name += "(Clone)";
			if (position.HasValue) root.transform.localPosition = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (var pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
			}
			if (root.activeInHierarchy) Wake(root);
			return root;
		}
		static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map) {
			var c = new GameObject(o.name) { tag = o.tag };
			if (!o.activeSelf) c.SetActive(false);
			map[o] = c; map[o.transform] = c.transform;
			if (parent != null) c.transform.parent = parent;
			c.transform.localPosition = o.transform.localPosition;
			c.transform.localScale = o.transform.localScale;
			c.transform.rotation = o.transform.rotation;
			foreach (var comp in o.components.Where(x => !(x is Transform))) {
				var n = (Component)Activator.CreateInstance(comp.GetType());
				c.Attach(n);
				map[comp] = n;
			}
			foreach (var t in o.transform.children) Clone(t.gameObject, c.transform, map);
			return c;
		}
		static object Map(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out var n)) return n;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;
		/// <summary>The host's part: hands a prefab to Resources under a path.</summary>
		public static void Add(string path, GameObject prefab) => assets[path] = Scene.Asset(prefab);
	}
}
