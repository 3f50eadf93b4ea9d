// Stand-in for UnityEngine.Object: Unity's null (a destroyed object equals null), Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed, queued;
		internal string objName = "";

		public string name {
			get { var c = this as Component; return c != null && (object)c.go != null ? c.go.objName : objName; }
			set { var c = this as Component; if (c != null && (object)c.go != null) c.go.objName = value; else objName = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object x, Object y) {
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// 破棄はフレームの終わり（Engine.Step の最後）
		public static void Destroy(Object obj) {
			if (IsNull(obj) || obj.queued) return;
			obj.queued = true;
			Engine.toDestroy.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		// ルートの GameObject (またはその部品) だけが残る。子に対しては何もしない
		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject ?? (target as Component)?.go;
			if ((object)g != null && g.transform.parent == null) g.dontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, default(Vector3), default(Quaternion)); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }

		// 階層を丸ごと複製し、階層内を指す参照は複製側へ付け替える
		static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation) {
			GameObject src = original as GameObject ?? (original as Component)?.go;
			// A null original fails at MemberwiseClone with a NullReferenceException here, while
			// Unity throws an ArgumentException, also for a destroyed original, which this stub
			// copies.
			if ((object)src == null) {
				var copy = (Object)original.MemberwiseClone();
				copy.objName = original.objName + "(Clone)";
				copy.queued = false;
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, map);
			foreach (var pair in map)
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			root.objName = src.objName + "(Clone)";
			Transform t = root.transform;
			if (parent == null) {
				t.position = placed ? position : src.transform.position;
				t.rotation = placed ? rotation : src.transform.rotation;
			} else {
				t.Attach(parent);
			}
			if (!Engine.building && root.activeInHierarchy) Engine.WakeTree(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map) {
			var g = new GameObject(src.objName) { tag = src.tag };
			g.active = src.active;
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (var c in src.components) {
				if (c is Transform) continue;
				map[c] = g.Add(c.GetType(), false);
			}
			foreach (var child in src.transform.children) CopyTree(child.go, map).transform.Attach(g.transform);
			return g;
		}

		// 部品の型から Component の手前まで、[NonSerialized] 以外の全フィールドを写す
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map) {
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object v, Dictionary<object, object> map) {
			object m;
			switch (v) {
				case null: return null;
				case Object o: return map.TryGetValue(o, out m) ? m : o;
				case Events.UnityEvent e:
					var ev = (Events.UnityEvent)Activator.CreateInstance(e.GetType(), true);
					foreach (var call in e.calls) ev.calls.Add((Events.UnityAction)Remap(call, map));
					return ev;
				case Delegate d:
					Delegate result = null;
					foreach (var part in d.GetInvocationList()) {
						var p = part;
						if (part.Target != null && map.TryGetValue(part.Target, out m)) p = Delegate.CreateDelegate(part.GetType(), m, part.Method);
						result = Delegate.Combine(result, p);
					}
					return result;
				case Array a:
					var arr = (Array)a.Clone();
					if (a.Rank == 1) for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
					return arr;
				case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var copy = (IList)Activator.CreateInstance(v.GetType());
					foreach (var item in list) copy.Add(Remap(item, map));
					return copy;
			}
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
