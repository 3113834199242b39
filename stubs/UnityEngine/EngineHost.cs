/*
 * Stand-in for the Unity engine (not the real engine): the player loop. EngineHost itself is the
 * stand-in's own host API, not Unity's: the start program and the tests register scene builders,
 * load a scene, run frames, move the pointer, pause and resume, and read what was printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;
		static long orderCounter;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingLevel;

		internal static Vector3 mouse;
		internal static bool held, downEdge, upEdge;
		static bool wasHeld;
		static GameObject mouseTarget;

		/// <summary>Every line the game logged and the stand-ins printed, in order.</summary>
		public static readonly List<string> Lines = new List<string>();
		/// <summary>When set, each frame takes Time.deltaTime of real time, as on a device.</summary>
		public static bool Realtime;
		public static string CurrentScene { get; private set; }

		public static void Print(string line)
		{
			lock (Lines) Lines.Add(line);
			Console.WriteLine(line);
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Destroys every scene object, clears input and time, and starts from a blank state.</summary>
		public static void Reset()
		{
			DestroyNow(objects.ToList());
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear();
			lock (Lines) Lines.Clear();
			held = wasHeld = downEdge = upEdge = false;
			mouseTarget = null; pendingLevel = null;
			GUI.labels.Clear();
			Time.time = 0f;
		}

		/// <summary>Loads a scene at once: the current objects are destroyed, then the builder runs.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action builder)) throw new ArgumentException("Scene '" + name + "' is not registered.");
			DestroyNow(objects.Where(g => g.transform.parent == null));
			CurrentScene = name;
			Print("[Engine] scene " + name + " loaded");
			int first = objects.Count;
			building = true;
			try { builder(); } finally { building = false; }
			foreach (GameObject go in objects.Skip(first).ToList()) go.AwakeAll();
			FlushDestroys();
		}

		internal static void LoadLevelAtEndOfFrame(string name) { pendingLevel = name; }

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) {
				Frame();
				if (Realtime) Thread.Sleep((int)(Time.deltaTime * 1000));
			}
		}

		public static void Frame()
		{
			downEdge = held && !wasHeld;
			upEdge = !held && wasHeld;
			wasHeld = held;

			List<MonoBehaviour> toStart;
			while ((toStart = Behaviours().Where(b => b.awoken && !b.started).ToList()).Count > 0) {
				foreach (MonoBehaviour b in toStart) {
					b.started = true;
					Invoke(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList()) {
				if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Invoke(b, "Update");
			}
			foreach (Coroutine co in coroutines.ToList()) co.Tick();
			coroutines.RemoveAll(co => co.done);
			MouseMessages();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList()) Invoke(b, "OnGUI");

			FlushDestroys();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
			Time.time += Time.deltaTime;
		}

		/// <summary>Pointer in screen pixels, origin bottom-left; button 0 goes down.</summary>
		public static void Press(Vector2 screenPoint) { mouse = screenPoint; held = true; }
		public static void Move(Vector2 screenPoint) { mouse = screenPoint; }
		public static void Release() { held = false; }

		/// <summary>Presses and releases on the object's screen position, a frame each.</summary>
		public static void Tap(GameObject go) { Tap(ScreenPointOf(go)); }

		/// <summary>Presses and releases on a screen point, a frame each.</summary>
		public static void Tap(Vector2 screenPoint)
		{
			Press(screenPoint);
			RunFrames(1);
			Release();
			RunFrames(1);
		}

		/// <summary>Sends OnApplicationPause to every active behaviour.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours().ToList()) Invoke(b, "OnApplicationPause", paused);
		}

		/// <summary>Finds a scene object by name, active or not, the newest first.</summary>
		public static GameObject FindAny(string name)
		{
			return objects.Where(g => !g.destroyed && g.name == name).OrderByDescending(g => g.order).FirstOrDefault();
		}

		public static Vector2 ScreenPointOf(GameObject go)
		{
			return Camera.main.WorldToScreenPoint(go.transform.position);
		}

		internal static long NextOrder() { return Interlocked.Increment(ref orderCounter); }

		/// <summary>The active scene objects, oldest first.</summary>
		public static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && !b.destroyed);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken) {
				b.awoken = true;
				Invoke(b, "Awake");
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			lock (methods) {
				if (!methods.TryGetValue((type, name), out MethodInfo m)) {
					const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
					for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
						m = t.GetMethods(flags | BindingFlags.DeclaredOnly).Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
					}
					methods[(type, name)] = m;
				}
				return m;
			}
		}

		/// <summary>Calls a message method if the behaviour has one; an exception is logged, as Unity does, and the loop goes on.</summary>
		internal static void Invoke(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			try {
				m.Invoke(m.IsStatic ? null : b, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Print("[Engine] exception in " + b.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		static void MouseMessages()
		{
			Camera cam = Camera.main;
			if (downEdge && cam != null) {
				Collider2D hit = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(mouse));
				mouseTarget = hit ? hit.gameObject : null;
				SendMouse("OnMouseDown");
			} else if (held) {
				SendMouse("OnMouseDrag");
			}
			if (upEdge) {
				SendMouse("OnMouseUp");
				mouseTarget = null;
			}
		}

		static void SendMouse(string message)
		{
			if (!mouseTarget || !mouseTarget.activeInHierarchy) return;
			foreach (MonoBehaviour b in mouseTarget.components.OfType<MonoBehaviour>().ToList()) {
				if (b.enabled && !b.destroyed) Invoke(b, message);
			}
		}

		static void FlushDestroys()
		{
			while (destroyQueue.Count > 0) {
				List<Object> batch = destroyQueue.ToList();
				destroyQueue.Clear();
				DestroyNow(batch.OfType<GameObject>());
				foreach (Component c in batch.OfType<Component>().Where(c => !c.destroyed)) {
					if (c is MonoBehaviour b && b.awoken) Invoke(b, "OnDestroy");
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
				foreach (Object o in batch.Where(o => !(o is GameObject) && !(o is Component))) o.destroyed = true;
			}
		}

		/// <summary>Runs OnDestroy on every behaviour of the objects and their children, then removes them all.</summary>
		static void DestroyNow(IEnumerable<GameObject> roots)
		{
			List<GameObject> all = new List<GameObject>();
			void Collect(GameObject go) {
				if (go.destroyed || all.Contains(go)) return;
				all.Add(go);
				foreach (Transform child in go.transform.children) Collect(child.gameObject);
			}
			foreach (GameObject go in roots.ToList()) Collect(go);
			foreach (MonoBehaviour b in all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) {
				if (b.awoken && !b.destroyed) Invoke(b, "OnDestroy");
			}
			foreach (GameObject go in all) {
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				go.transform.SetParentLocal(null);
				objects.Remove(go);
			}
		}
	}
}
