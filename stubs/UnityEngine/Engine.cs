// Stand-in for Unity's player loop: scenes, messages, coroutines, Invoke and end-of-frame destroys (Engine is stand-in only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// Each Step adds exactly this much to the clock, so Time.deltaTime never varies; Unity
		/// measures the real length of every frame.
		/// </summary>
		public static float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool building;
		internal static double time;
		internal static int frame;
		static string pendingScene;
		static AsyncOperation pendingOp;

		internal class Invocation { internal MonoBehaviour owner; internal string name; internal double at; internal bool done; }

		public static string ActiveScene { get; private set; } = "";

		public static void Reset() {
			foreach (var g in objects) {
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); toDestroy.Clear();
			pendingScene = null; pendingOp = null; building = false;
			time = 0; frame = 0; FrameTime = 1f / 30f;
			ActiveScene = "";
			PlayerPrefs.Clear();
			Input.mousePosition = Vector3.zero;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			GUIUtility.systemCopyBuffer = "";
			AndroidJavaObject.store.Clear();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// DontDestroyOnLoad 以外のルートを消して組み立て、組み立て後に Awake/OnEnable
		public static void LoadScene(string name) {
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (var g in Roots()) if (!g.dontDestroy) DestroyNow(g);
			ActiveScene = name;
			building = true;
			try { build(); } finally { building = false; }
			foreach (var b in behaviours.ToArray()) if (!b.destroyed && !b.awoken && b.go.activeInHierarchy) Wake(b);
		}

		internal static AsyncOperation RequestLoad(string name, bool async) {
			if (!scenes.ContainsKey(name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			pendingScene = name;
			pendingOp = async ? new AsyncOperation() : null;
			return pendingOp;
		}

		public static List<GameObject> Roots() {
			var list = new List<GameObject>();
			foreach (var g in objects) if (!g.destroyed && (object)g.transform.parentT == null) list.Add(g);
			return list;
		}

		public static void SendToAll(string message, object arg) {
			foreach (var g in objects.ToArray()) g.SendMessage(message, arg);
		}

		public static void Run(float seconds) {
			double end = time + seconds;
			while (time < end - 1e-6) Step();
		}

		public static void Step() {
			frame++;
			time += FrameTime;
			if (pendingScene != null && (pendingOp == null || pendingOp.allowSceneActivation)) {
				var op = pendingOp;
				var name = pendingScene;
				pendingScene = null; pendingOp = null;
				LoadScene(name);
				if (op != null) op.isDone = true;
			}
			foreach (var b in behaviours.ToArray()) {
				if (b.started || !b.Live) continue;
				b.started = true;
				var r = Call(b, "Start") as IEnumerator;
				if (r != null) StartCoroutine(b, r);
			}
			// The loop itself calls only Awake, OnEnable, Start, Update, OnDisable and OnDestroy;
			// Unity's FixedUpdate, LateUpdate and other event functions are never called by it.
			foreach (var b in behaviours.ToArray()) if (b.started && b.Live) Call(b, "Update");
			foreach (var co in routines.ToArray())
				if (!co.done && !co.endOfFrame && co.waitingOn == null && frame >= co.waitFrame
				    && time + 1e-6 >= co.until && (co.keepWaiting == null || !co.keepWaiting())) Advance(co);
			foreach (var inv in invokes.ToArray()) {
				if (inv.done || time + 1e-6 < inv.at) continue;
				inv.done = true;
				if (inv.owner.destroyed) continue;
				if (Find(inv.owner.GetType(), inv.name, 0) == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
				else Call(inv.owner, inv.name);
			}
			foreach (var co in routines.ToArray()) if (!co.done && co.endOfFrame) Advance(co);
			while (toDestroy.Count > 0) {
				var list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			routines.RemoveAll(c => c.done);
			invokes.RemoveAll(i => i.done);
		}

		// ---- messages ----

		internal static MethodInfo Find(Type type, string name, int argc) {
			MethodInfo m;
			var key = (type, name, argc);
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == argc) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		internal static object Call(Component c, string name, params object[] args) {
			var m = Find(c.GetType(), name, args.Length);
			return m == null ? null : Invoke(c, m, args);
		}

		// 例外は Unity と同じくログに出して続ける
		static object Invoke(Component c, MethodInfo m, object[] args) {
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			catch (ArgumentException e) { Debug.LogError(e); }
			return null;
		}

		internal static void Send(Component c, string name, object value) {
			MethodInfo one = Find(c.GetType(), name, 1), none = Find(c.GetType(), name, 0);
			if (none != null && (value == null || one == null)) { Invoke(c, none, new object[0]); return; }
			if (one == null) return;
			Type p = one.GetParameters()[0].ParameterType;
			if (value == null) value = p.IsValueType ? Activator.CreateInstance(p) : null;
			else if (!p.IsInstanceOfType(value) && value is IConvertible && p.IsPrimitive) value = Convert.ChangeType(value, p);
			Invoke(c, one, new[] { value });
		}

		internal static void Wake(Component c) {
			c.awoken = true;
			if (!(c is MonoBehaviour)) return;
			Call(c, "Awake");
			var b = (Behaviour)c;
			if (b.Live) Call(c, "OnEnable");
		}

		internal static void WakeTree(GameObject g) {
			foreach (var node in ActiveTree(g))
				foreach (var c in node.components.ToArray()) if (!c.awoken && !c.destroyed) Wake(c);
		}

		static List<GameObject> ActiveTree(GameObject g) {
			var list = new List<GameObject> { g };
			for (int i = 0; i < list.Count; i++)
				foreach (var child in list[i].transform.children) if (child.go.active) list.Add(child.go);
			return list;
		}

		// g の activeInHierarchy が変わった：下の部品に Awake/OnEnable か OnDisable（コルーチンも止まる）
		internal static void ActivationChanged(GameObject g, bool nowActive) {
			foreach (var node in ActiveTree(g))
				foreach (var c in node.components.ToArray()) {
					var b = c as MonoBehaviour;
					if ((object)b == null || b.destroyed) continue;
					if (nowActive) {
						if (!b.awoken) { if (!building) Wake(b); }
						else if (b.Live) Call(b, "OnEnable");
					} else {
						if (b.awoken && b.enabled) Call(b, "OnDisable");
						StopCoroutines(b);
					}
				}
		}

		// ---- destroy ----

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			var g = obj as GameObject;
			var comp = obj as Component;
			if ((object)g != null) {
				var tree = new List<GameObject> { g };
				for (int i = 0; i < tree.Count; i++) foreach (var child in tree[i].transform.children) tree.Add(child.go);
				foreach (var node in tree)
					foreach (var c in node.components.ToArray()) {
						var b = c as MonoBehaviour;
						if ((object)b == null || b.destroyed) continue;
						if (b.Live) Call(b, "OnDisable");
						if (b.awoken) Call(b, "OnDestroy");
					}
				g.transform.Attach(null);
				foreach (var node in tree) {
					node.destroyed = true;
					foreach (var c in node.components) Forget(c);
				}
			} else if ((object)comp != null) {
				// Destroying a Transform is ignored without a message here; Unity refuses too, but
				// logs an error telling the caller to destroy the GameObject instead.
				if (comp is Transform) return;
				if (comp is MonoBehaviour) {
					if (((Behaviour)comp).Live) Call(comp, "OnDisable");
					if (comp.awoken) Call(comp, "OnDestroy");
				}
				comp.go.components.Remove(comp);
				Forget(comp);
			} else {
				obj.destroyed = true;
			}
		}

		static void Forget(Component c) {
			c.destroyed = true;
			var b = c as MonoBehaviour;
			if ((object)b == null) return;
			StopCoroutines(b);
			CancelInvokes(b, null);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string name) {
			foreach (var inv in invokes) if ((object)inv.owner == owner && (name == null || inv.name == name)) inv.done = true;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var co = new Coroutine { owner = owner, routine = routine };
			routines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (var co in routines) if ((object)co.owner == owner) co.done = true;
		}

		static void Advance(Coroutine co) {
			while (!co.done) {
				bool more;
				try { more = co.routine.MoveNext(); } catch (Exception e) { Debug.LogError(e); more = false; }
				if (co.done) return;
				if (!more) { Finish(co); return; }
				object y = co.routine.Current;
				co.waitFrame = frame + 1; co.until = double.MinValue; co.endOfFrame = false; co.keepWaiting = null;
				var custom = y as CustomYieldInstruction;
				var op = y as AsyncOperation;
				// Waits are counted on the Step clock, which has no timeScale, unlike Unity's
				// scaled WaitForSeconds.
				if (y is WaitForSeconds) co.until = time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame) co.endOfFrame = true;
				else if (op != null) co.keepWaiting = () => !op.isDone;
				else if (custom != null) co.keepWaiting = () => custom.keepWaiting;
				else if (y is Coroutine && !((Coroutine)y).done) Wait(co, (Coroutine)y);
				else if (y is IEnumerator) {
					// 入れ子は先に最後まで走らせる
					var child = StartCoroutine(co.owner, (IEnumerator)y);
					if (child.done) continue;
					Wait(co, child);
				}
				return;
			}
		}

		static void Wait(Coroutine co, Coroutine on) {
			co.waitingOn = on;
			on.waiters.Add(co);
		}

		static void Finish(Coroutine co) {
			co.done = true;
			foreach (var w in co.waiters)
				if (!w.done && w.waitingOn == co) { w.waitingOn = null; Advance(w); }
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, endOfFrame;
		internal int waitFrame;
		internal double until;
		internal Func<bool> keepWaiting;
		internal Coroutine waitingOn;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// Only isDone and allowSceneActivation exist here; Unity's operation also has progress and a
	/// completed event. A load held back by allowSceneActivation stays pending, then runs whole on
	/// the first Step after it is set true.
	/// </summary>
	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
		internal AsyncOperation() { }
	}

	// keepWaiting が false になるまで待つ（WWW はこれを継ぐ）
	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
