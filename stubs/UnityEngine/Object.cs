// Stand-in for the Unity engine: objects, components and the scene's lifecycle, written for these
// scripts only. No drawing, no sound, no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal virtual bool alive => true;

		public static bool operator ==(Object a, Object b) {
			bool na = a is null || !a.alive, nb = b is null || !b.alive;
			return na || nb ? na && nb : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object b && this == b;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject can be copied here: a component passed in fails the cast in
		/// Scene.Copy, while Unity copies its whole object and returns the copy's component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)Scene.Copy(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> (T)Scene.Copy(original, position, rotation);

		public static void Destroy(Object obj) => Destroy(obj, 0);
		/// <summary>
		/// Only a GameObject is queued for removal. Destroying a component does nothing here,
		/// unlike Unity, which removes it.
		/// </summary>
		public static void Destroy(Object obj, float t) {
			if (obj is GameObject go) Scene.removals.Add((go, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

		public static T FindObjectOfType<T>() where T : Component
			=> Scene.Live().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();
		internal bool destroyed, asset, kept;
		internal override bool alive => !destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { go = this };
			components.Add(transform);
			Scene.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed
			&& (transform.parent is Transform p ? p.gameObject.activeInHierarchy : !asset);

		public void SetActive(bool value) {
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) Scene.Wake(this);
			if (was && !activeInHierarchy) Scene.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			Attach(c);
			if (activeInHierarchy) Scene.Wake(c);
			return c;
		}
		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public void SendMessage(string method) => SendMessage(method, null);
		public void SendMessage(string method, object value) {
			foreach (var c in components.ToList()) {
				var m = Scene.Method(c.GetType(), method);
				if (m != null) m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
		}

		public static GameObject Find(string name) => Scene.Live().FirstOrDefault(g => g.name == name);
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public new string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		internal override bool alive => go != null && go.alive;
		public T GetComponent<T>() where T : class => go.GetComponent<T>();
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: switching it calls neither OnEnable nor OnDisable as Unity would. Scene
		/// only checks it before Start and Update.
		/// </summary>
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) => Scene.Run(this, routine);
		public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public void StartCoroutine(string methodName, object value) {
			var m = Scene.Method(GetType(), methodName, true);
			StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null));
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// Adds only the parent's position and ignores its rotation and scale, which Unity's world
		/// position applies. rotation is likewise never combined with the parent's.
		/// </summary>
		public Vector3 position {
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}
		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Transform root => _parent == null ? this : _parent.root;

		public Transform parent { get => _parent; set => SetParent(value); }
		public void SetParent(Transform p) {
			var pos = position;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			position = pos;
		}
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
}
