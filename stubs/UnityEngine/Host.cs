// Stand-in for the Unity engine's player loop and scene manager: the host program registers
// scenes, loads one and steps frames; scripts get Awake, OnEnable, Start, FixedUpdate, Update and
// OnDisable, coroutines, Invoke and delayed Destroy as in Unity. Written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal sealed class Pending
		{
			public readonly float time;
			public readonly Object target;
			public readonly string method;
			public Pending(float time, Object target, string method) { this.time = time; this.target = target; this.method = method; }
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Pending> destroys = new List<Pending>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<KeyValuePair<AsyncOperation, string>> asyncLoads = new List<KeyValuePair<AsyncOperation, string>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static List<GameObject> buildList;
		internal static int building;
		internal static int frameCount;
		internal static int sceneIndex = -1;
		static string pendingLoad;
		static float fixedTime;

		public static string sceneName { get; private set; }

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Loads a scene at once, as the engine does for the first one.</summary>
		public static void LoadScene(string name) { Switch(name); }

		/// <summary>Destroys every object and forgets every scene, timer and clock.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			scenes.Clear();
			asyncLoads.Clear();
			Physics2D.overlaps.Clear();
			Input.EndFrame();
			pendingLoad = sceneName = null;
			sceneIndex = -1;
			frameCount = 0;
			fixedTime = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		/// <summary>One frame of the given real seconds, scaled by Time.timeScale.</summary>
		public static void Frame(float seconds)
		{
			frameCount++;
			// Unlike Unity, there is no Time.maximumDeltaTime cap: a long frame keeps its full
			// delta and runs as many FixedUpdate steps as fit in it.
			float delta = seconds * Time.timeScale;
			Time.deltaTime = delta;
			Time.time += delta;
			RunStarts();
			fixedTime += delta;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = delta;
			RunStarts();
			// No LateUpdate or OnGUI is sent in this loop, whereas Unity calls LateUpdate after
			// Update and animation, then OnGUI.
			foreach (MonoBehaviour b in Live()) if (b.live && b.started) Call(b, "Update");
			ResumeCoroutines();
			foreach (Pending p in invokes.ToArray())
			{
				if (p.time > Time.time) continue;
				invokes.Remove(p);
				if (!p.target.destroyed) Call((MonoBehaviour)p.target, p.method);
			}
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
				if (c is Animation a && a.enabled) a.Advance(delta);
				else if (c is Animator m && m.enabled) m.Advance(delta);
			}
			RunDestroys();
			RunLoads();
			Input.EndFrame();
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (Component c in components) if (c is MonoBehaviour b && b.live && !b.destroyed) list.Add(b);
			return list;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in Live())
			{
				if (b.started || !b.live) continue;
				b.started = true;
				Call(b, "Start");
			}
		}

		internal static void Register(Component c) { components.Add(c); }

		// ---- lifecycle ----

		internal static void Refresh(MonoBehaviour b)
		{
			if (building > 0 || b.destroyed) return;
			bool active = b.gameObject.activeInHierarchy;
			if (!active) StopCoroutines(b);
			if (active && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			bool want = !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
			if (want && !b.live)
			{
				b.live = true;
				Call(b, "OnEnable");
			}
			else if (!want && b.live)
			{
				b.live = false;
				Call(b, "OnDisable");
			}
		}

		internal static void HierarchyChanged(GameObject go)
		{
			foreach (GameObject g in Subtree(go))
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour b) Refresh(b);
		}

		internal static void Wake(IEnumerable<GameObject> created)
		{
			foreach (GameObject g in new List<GameObject>(created))
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour b) Refresh(b);
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			var list = new List<GameObject>();
			var stack = new Stack<Transform>();
			stack.Push(go.transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				list.Add(t.gameObject);
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
			return list;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int parameters, object argument = null)
		{
			string key = type.FullName + "." + name + "/" + parameters + "/" + argument?.GetType().FullName;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name != name || ps.Length != parameters) continue;
					if (parameters == 1 && argument != null && !ps[0].ParameterType.IsInstanceOfType(argument)) continue;
					found = m;
					break;
				}
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m == null) return;
			object result = Invoke(b, m, null);
			if (result is IEnumerator routine) StartCoroutine(b, routine);
		}

		static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " in " + b.GetType().Name + "." + m.Name + Where(inner));
				return null;
			}
		}

		static string Where(Exception e)
		{
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
				if (!line.Contains("UnityEngine.") && !line.Contains("System.")) return " " + line.Trim();
			return "";
		}

		/// <summary>Sends the message to every script on the object with a fitting method.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return true;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), name, 1, value) ?? FindMethod(b.GetType(), name, 0);
				if (m == null) continue;
				received = true;
				Invoke(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			return received;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(owner);
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (true)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + c.owner.GetType().Name + Where(e));
					c.done = true;
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count > 0) continue;
					c.done = true;
					return;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.wait = y;
				c.frame = frameCount;
				c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
				return;
			}
		}

		static void ResumeCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if (c.frame >= frameCount) continue;
				bool ready = c.wait is WaitForSeconds ? Time.time >= c.resumeAt
					: c.wait is AsyncOperation op ? op.isDone
					: c.wait is Coroutine other ? other.done
					: true;
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void StopCoroutines(MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, b)) c.done = true;
		}

		// ---- destruction ----

		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null || obj.destroyed) return;
			destroys.Add(new Pending(Time.time + delay, obj, null));
		}

		static void RunDestroys()
		{
			while (true)
			{
				Pending due = destroys.Find(p => p.time <= Time.time);
				if (due == null) return;
				destroys.Remove(due);
				// Destroying a Transform is skipped here without a word, whereas Unity refuses it
				// and logs an error.
				if (due.target is GameObject go) DestroyNow(go);
				else if (due.target is Component c && !(c is Transform)) DestroyNow(c);
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			List<GameObject> subtree = Subtree(go);
			var scripts = new List<MonoBehaviour>();
			foreach (GameObject g in subtree)
				foreach (Component c in g.components) if (c is MonoBehaviour b) scripts.Add(b);
			foreach (MonoBehaviour b in scripts)
			{
				if (!b.live) continue;
				b.live = false;
				Call(b, "OnDisable");
			}
			foreach (MonoBehaviour b in scripts) if (b.awoken) Call(b, "OnDestroy");
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (GameObject g in subtree)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			invokes.RemoveAll(p => p.target.destroyed);
		}

		static void DestroyNow(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour b)
			{
				if (b.live)
				{
					b.live = false;
					Call(b, "OnDisable");
				}
				if (b.awoken) Call(b, "OnDestroy");
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		// ---- scenes ----

		internal static void LoadLevel(string name) { pendingLoad = name; }

		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : null; }

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			asyncLoads.Add(new KeyValuePair<AsyncOperation, string>(op, name));
			return op;
		}

		static void RunLoads()
		{
			foreach (var load in asyncLoads.ToArray())
			{
				AsyncOperation op = load.Key;
				if (op.progress < 0.9f)
				{
					// Progress climbs a fixed 0.25 per frame up to 0.9 (0.25, 0.5, 0.75, 0.9), so
					// the scene switches on the fifth RunLoads after the call. Unity's progress
					// follows the real loading work and honours allowSceneActivation, which this
					// stub lacks.
					op.progress = Math.Min(0.9f, op.progress + 0.25f);
					continue;
				}
				asyncLoads.Remove(load);
				Switch(load.Value);
				op.progress = 1f;
				op.isDone = true;
			}
			if (pendingLoad == null) return;
			string next = pendingLoad;
			pendingLoad = null;
			Switch(next);
		}

		static void Switch(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			asyncLoads.Clear();
			sceneIndex = index;
			sceneName = name;
			buildList = new List<GameObject>();
			building++;
			try
			{
				scenes[index].Value();
			}
			finally
			{
				building--;
			}
			List<GameObject> created = buildList;
			buildList = null;
			Wake(created);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal float resumeAt;
		internal bool done;

		internal Coroutine(MonoBehaviour owner) { this.owner = owner; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}
