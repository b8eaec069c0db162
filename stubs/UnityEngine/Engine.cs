// Stand-in for the Unity engine's player loop (UnityEngine): levels, the lifecycle (Awake, Start, Update,
// FixedUpdate, coroutines), box triggers, and the hooks the host (player and tests) drives it through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float FRAME_TIME = 0.02f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static string pendingLevel;
		static bool loading;
		static float fixedTime;
		internal static int frameCount;

		public static string LevelName { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static int Errors { get; private set; }
		public static RuntimePlatform Platform { get; set; }

		// The active objects of the level, in the order they were made.
		public static IEnumerable<GameObject> Objects {
			get {
				foreach (GameObject go in objects.ToArray()) {
					if (go.activeSelf && !go.destroyed) {
						yield return go;
					}
				}
			}
		}

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }

		// Takes a just-built object and its children out of the level: a prefab, cloned by Instantiate.
		public static GameObject Prefab(GameObject go) {
			List<GameObject> all = new List<GameObject>();
			go.transform.Collect(all);
			foreach (GameObject o in all) {
				o.inScene = false;
				objects.Remove(o);
			}
			return go;
		}

		// Forgets every object, level, time and input: a new start of the program.
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				Remove(go);
			}
			destroyQueue.Clear();
			coroutines.Clear();
			touching.Clear();
			pendingLevel = null;
			LevelName = null;
			QuitRequested = false;
			Errors = 0;
			Platform = RuntimePlatform.OSXEditor;
			fixedTime = 0;
			frameCount = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.data = null;
		}

		public static void ReloadPrefs() { PlayerPrefs.data = null; }

		public static void LoadLevel(string name) {
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray()) {
				if (!go.transform.root.gameObject.keepOnLoad) {
					Remove(go);
				}
			}
			touching.Clear();
			LevelName = name;
			Debug.Log("[level] " + name);
			loading = true;
			try {
				levels[name]();
			} finally {
				loading = false;
			}
			foreach (GameObject go in objects.ToArray()) {
				Wake(go);
			}
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / FRAME_TIME);
			for (int i = 0; i < frames && !QuitRequested; i++) {
				Frame();
			}
		}

		public static void Frame() {
			frameCount++;
			Time.Advance();
			Input.BeginFrame();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour mb && Runs(mb) && !mb.started) {
						mb.started = true;
						Call(mb, "Start");
					}
				}
			}
			float delta = Time.deltaTime;
			fixedTime += delta;
			while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime - 0.0001f) {
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				Triggers();
			}
			Time.deltaTime = delta;
			CallAll("Update");
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || co.owner.destroyed || co.owner.gameObject.destroyed || !co.owner.gameObject.activeSelf) {
					coroutines.Remove(co);
				} else if (co.Due()) {
					co.Step();
					if (co.done) {
						coroutines.Remove(co);
					}
				}
			}
			EndOfFrame();
		}

		static void EndOfFrame() {
			Object[] queue = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in queue) {
				if (o.destroyed) {
					continue;
				}
				if (o is GameObject go) {
					Remove(go);
				} else if (o is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			Input.EndFrame();
			if (pendingLevel != null) {
				LoadLevel(pendingLevel);
			}
		}

		static void Remove(GameObject go) {
			if (go.transform.parentT != null) {
				go.transform.parentT.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			List<GameObject> all = new List<GameObject>();
			go.transform.Collect(all);
			foreach (GameObject o in all) {
				o.destroyed = true;
				o.inScene = false;
				objects.Remove(o);
				foreach (Component c in o.components) {
					c.destroyed = true;
				}
			}
		}

		internal static void RequestLevel(string name) {
			if (!levels.ContainsKey(name)) {
				Error("Level '" + name + "' couldn't be loaded");
				return;
			}
			pendingLevel = name;
		}

		internal static void Add(List<GameObject> added) {
			foreach (GameObject go in added) {
				go.inScene = true;
				objects.Add(go);
			}
			foreach (GameObject go in added) {
				Wake(go);
			}
		}

		// Awake, once, for the behaviours of an active object of the level.
		internal static void Wake(GameObject go) {
			if (loading || !go.inScene || go.destroyed || !go.activeSelf) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour mb && !mb.awoken) {
					mb.awoken = true;
					Call(mb, "Awake");
				}
			}
		}

		static bool Runs(MonoBehaviour mb) {
			return mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeSelf && mb.gameObject.inScene;
		}

		static void CallAll(string method) {
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour mb && mb.started && Runs(mb)) {
						Call(mb, method);
					}
				}
			}
		}

		static void Call(MonoBehaviour mb, string method) {
			MethodInfo m = FindMethod(mb.GetType(), method, Type.EmptyTypes);
			if (m != null) {
				Invoke(mb, m, null);
			}
		}

		// When two boxes begin to overlap, each side's behaviours hear of the other.
		static void Triggers() {
			// Any two overlapping colliders on different objects give OnTriggerEnter, with no
			// isTrigger flag or Rigidbody needed and no OnTriggerStay or OnTriggerExit, unlike
			// Unity's physics.
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in objects) {
				if (go.activeSelf && !go.destroyed) {
					foreach (Component c in go.components) {
						if (c is Collider col && !col.destroyed) {
							colliders.Add(col);
						}
					}
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				Bounds a = colliders[i].bounds;
				for (int j = i + 1; j < colliders.Count; j++) {
					if (colliders[i].gameObject != colliders[j].gameObject && a.Overlaps(colliders[j].bounds)) {
						(Collider, Collider) pair = (colliders[i], colliders[j]);
						now.Add(pair);
						if (!touching.Contains(pair)) {
							entered.Add(pair);
						}
					}
				}
			}
			touching = now;
			Type[] args = { typeof(Collider) };
			foreach ((Collider a, Collider b) in entered) {
				foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) }) {
					foreach (Component c in self.gameObject.components.ToArray()) {
						MethodInfo m = c is MonoBehaviour && !c.destroyed ? FindMethod(c.GetType(), "OnTriggerEnter", args) : null;
						if (m != null) {
							Invoke(c, m, new object[] { other });
						}
					}
				}
			}
		}

		// The most derived method of that name, public or not.
		internal static MethodInfo FindMethod(Type type, string name, Type[] args) {
			string key = type.FullName + "." + name + args.Length;
			if (!methods.TryGetValue(key, out MethodInfo found)) {
				for (Type t = type; t != null && found == null; t = t.BaseType) {
					found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
				}
				methods[key] = found;
			}
			return found;
		}

		internal static void Invoke(object target, MethodInfo m, object[] args) {
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Error(e.InnerException.ToString());
			}
		}

		internal static void Error(string message) {
			Errors++;
			Console.WriteLine("[error] " + message);
		}

		public static void Pointer(bool down, float x, float y) { Input.pointerDown = down; Input.mousePosition = new Vector3(x, y, 0); }
		public static void Tilt(float y) { Input.acceleration = new Vector3(0, y, 0); }
		public static void Back() { Input.back = true; }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal bool done;
		IEnumerator routine;
		double resumeAt;
		int steppedAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Due() { return Engine.frameCount > steppedAt && Time.timeD >= resumeAt - 0.0001; }

		internal void Step() {
			steppedAt = Engine.frameCount;
			try {
				done = !routine.MoveNext();
			} catch (Exception e) {
				done = true;
				Engine.Error(e.ToString());
				return;
			}
			resumeAt = Time.timeD + (!done && routine.Current is WaitForSeconds w ? w.seconds : 0);
		}
	}

	public static class Time {
		internal static double timeD;

		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static float timeScale { get; set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Reset() {
			timeD = 0;
			deltaTime = 0;
			fixedDeltaTime = Engine.FRAME_TIME;
			timeScale = 1;
			realtimeSinceStartup = 0;
		}

		internal static void Advance() {
			// Every frame lasts the fixed FRAME_TIME scaled by timeScale, unlike Unity, which
			// measures the real time the frame took.
			deltaTime = Engine.FRAME_TIME * timeScale;
			timeD += deltaTime;
			// Advances by the fixed frame time, not by the wall clock that Unity reads.
			realtimeSinceStartup += Engine.FRAME_TIME;
		}

		static Time() { Reset(); }
	}

	public static class Input {
		internal static bool pointerDown, wasDown, back, buttonDown, buttonUp, backDown;

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }

		// On Android the pointer is one touch.
		public static Touch[] touches {
			get {
				if (Application.platform != RuntimePlatform.Android || !(pointerDown || buttonUp)) {
					return new Touch[0];
				}
				TouchPhase phase = buttonDown ? TouchPhase.Began : buttonUp ? TouchPhase.Ended : TouchPhase.Stationary;
				return new Touch[] { new Touch { position = mousePosition, phase = phase } };
			}
		}

		/// <summary>
		/// Only Fire1, driven by the host's pointer, is known and any other name gives false, where
		/// Unity throws for a button not set up in its input manager.
		/// </summary>
		public static bool GetButtonDown(string name) { return name == "Fire1" && buttonDown; }
		public static bool GetButtonUp(string name) { return name == "Fire1" && buttonUp; }
		/// <summary>
		/// Only Escape, set by the host's back command, can be down; every other key gives false,
		/// where Unity reads the keyboard.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && backDown; }

		internal static void BeginFrame() {
			buttonDown = pointerDown && !wasDown;
			buttonUp = !pointerDown && wasDown;
			backDown = back;
			back = false;
		}

		internal static void EndFrame() {
			wasDown = pointerDown;
			backDown = false;
		}

		internal static void Reset() {
			pointerDown = wasDown = back = buttonDown = buttonUp = backDown = false;
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public static class Application {
		public static RuntimePlatform platform { get { return Engine.Platform; } }

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }

		/// <summary>
		/// Sets a flag that the host stops on, instead of closing the player as Unity does outside
		/// the editor.
		/// </summary>
		public static void Quit() {
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// Only prints the URL; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed to 480 by 854, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 854; } }
	}

	public static class Debug {
		/// <summary>
		/// Writes to standard output, where Unity writes to its console and player log.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
