// Stand-in for UnityEngine.GameObject: components, tag, activation and lookups with Unity's inactive rules.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, dontDestroy;

		/// <summary>
		/// Any string is accepted; Unity reports an error for a tag that is not defined in the
		/// project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			objName = name;
			// Every object gets a RectTransform here, so GetComponent<RectTransform> always finds
			// one; in Unity a new GameObject gets a plain Transform.
			var t = new RectTransform { go = this };
			components.Add(t);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				for (var t = transform; (object)t != null; t = t.parentT) if (!t.go.active) return false;
				return true;
			}
		}

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) {
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			return Add(componentType, !Engine.building && activeInHierarchy);
		}

		internal Component Add(Type type, bool wake) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
			if (wake) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (var c in components) if (c is T t && !c.destroyed) return t;
			return default(T);
		}
		public Component GetComponent(Type type) {
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, list, includeInactive, true);
			return list.Count > 0 ? list[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, list, includeInactive, false);
			return list.ToArray();
		}
		// 深さ優先、自分を含む
		static bool Collect<T>(GameObject g, List<T> into, bool inactive, bool first) {
			foreach (var c in g.components)
				if (c is T t && !c.destroyed) { into.Add(t); if (first) return true; }
			foreach (var child in g.transform.children)
				if ((inactive || child.go.active) && Collect(child.go, into, inactive, first)) return true;
			return false;
		}

		public T GetComponentInParent<T>() {
			for (var t = transform; (object)t != null; t = t.parentT)
				if (t.go.activeInHierarchy)
					foreach (var c in t.go.components) if (c is T x && !c.destroyed) return x;
			return default(T);
		}

		/// <summary>
		/// Exact names only; Unity's Find also accepts '/'-separated hierarchy paths.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (var g in Engine.objects) if (!g.destroyed && g.objName == name && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (var g in Engine.objects) if (!g.destroyed && g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}

		// 受け手がいなくてもよい（DontRequireReceiver）。非アクティブなオブジェクトには届かない
		public void SendMessage(string methodName, object value = null) {
			if (destroyed || !activeInHierarchy) return;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, methodName, value);
		}
	}
}
