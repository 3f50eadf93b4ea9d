// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started;

		/// <summary>
		/// Unlike Unity, which throws when a destroyed component's gameObject is read, this still
		/// returns the old object after Destroy with no error.
		/// </summary>
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component {
		bool enabledSelf = true;
		public bool enabled {
			get { return enabledSelf; }
			set {
				if (enabledSelf == value) return;
				enabledSelf = value;
				if (awoken && !destroyed && go.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal bool Live { get { return !destroyed && awoken && enabledSelf && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		// 非アクティブなオブジェクトでは Unity と同じく始められない
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Engine.time + time }); }
		public void CancelInvoke() { Engine.CancelInvokes(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
	}

	// 位置は親の位置 + 親の lossyScale × localPosition（回転は位置に効かせない）
	public class Transform : Component {
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		/// <summary>
		/// Scales multiply per axis and parent rotation is ignored, so under a rotated parent this
		/// differs from Unity's lossyScale, which takes rotation into account.
		/// </summary>
		public Vector3 lossyScale { get { return (object)parentT == null ? localScl : Mul(parentT.lossyScale, localScl); } }
		public Vector3 position {
			get { return (object)parentT == null ? localPos : parentT.position + Mul(parentT.lossyScale, localPos); }
			set { localPos = (object)parentT == null ? value : Div(value + parentT.position * -1f, parentT.lossyScale); }
		}
		public Quaternion rotation {
			get { return (object)parentT == null ? localRot : Quaternion.Mul(parentT.rotation, localRot); }
			set { localRot = (object)parentT == null ? value : Quaternion.Mul(Quaternion.Inverse(parentT.rotation), value); }
		}

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public void SetParent(Transform parent, bool worldPositionStays) {
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			bool was = go.activeInHierarchy;
			Attach(parent == null ? null : parent);
			if (worldPositionStays) {
				position = p;
				rotation = r;
				localScale = (object)parentT == null ? s : Div(s, parentT.lossyScale);
			}
			if (was != go.activeInHierarchy) Engine.ActivationChanged(go, !was);
		}
		internal void Attach(Transform parent) {
			if ((object)parent == parentT) return;
			if ((object)parentT != null) parentT.children.Remove(this);
			parentT = parent;
			if ((object)parent != null) parent.children.Add(this);
		}
		internal Transform Root() { return (object)parentT == null ? this : parentT.Root(); }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public int GetSiblingIndex() { return (object)parentT == null ? Engine.Roots().IndexOf(go) : parentT.children.IndexOf(this); }
		public void SetAsFirstSibling() { Move(0); }
		public void SetAsLastSibling() { Move(-1); }
		void Move(int index) {
			if ((object)parentT == null) return;   // ルートの並びは作られた順のまま
			var list = parentT.children;
			list.Remove(this);
			list.Insert(index < 0 ? list.Count : index, this);
		}

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}

	public class RectTransform : Transform {
		Vector2 size = new Vector2(100, 100);
		public Vector2 sizeDelta { get { return size; } set { size = value; } }

		// 左下、左上、右上、右下（ピボットは中央）
		public void GetWorldCorners(Vector3[] fourCornersArray) {
			Vector3 p = position, s = lossyScale;
			float w = size.x * s.x / 2, h = size.y * s.y / 2;
			fourCornersArray[0] = new Vector3(p.x - w, p.y - h, p.z);
			fourCornersArray[1] = new Vector3(p.x - w, p.y + h, p.z);
			fourCornersArray[2] = new Vector3(p.x + w, p.y + h, p.z);
			fourCornersArray[3] = new Vector3(p.x + w, p.y - h, p.z);
		}
	}
}
