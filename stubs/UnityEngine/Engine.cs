// The engine stand-in's own loop (not a Unity name): frames of simulated time, the life cycle of behaviours,
// coroutines, Invoke, Destroy, scene loading by registered builders, and the player's input (tap, type, keys, look).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly List<SceneOperation> sceneOperations = new List<SceneOperation>();
		internal static readonly List<string> loadedScenes = new List<string>();
		static readonly List<Component> pendingBuild = new List<Component>();
		static string buildingScene;
		static Scene activeScene = new Scene("");
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static string dataFolder;

		internal static readonly Scene DontDestroyScene = new Scene("DontDestroyOnLoad");
		internal static Scene SceneForNewObjects { get { return buildingScene != null ? new Scene(buildingScene) : activeScene; } }
		internal static Scene ActiveScene { get { return activeScene; } }
		internal static bool InFixedUpdate;

		/// <summary>The game's version, as Application.version reports it (set by the scene layout).</summary>
		public static string Version = "1.0.0";
		/// <summary>Exceptions thrown by the game's code and caught by the loop, as Unity logs them.</summary>
		public static readonly List<string> Exceptions = new List<string>();
		/// <summary>Called when Reset drops the engine's state, so that stand-ins reload from the data folder.</summary>
		public static event Action OnReset;

		/// <summary>The data folder (Application.persistentDataPath): GAME_DATA_DIR, else ./savedata.</summary>
		public static string DataFolder
		{
			get
			{
				if (dataFolder == null) DataFolder = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "savedata";
				return dataFolder;
			}
			set
			{
				dataFolder = System.IO.Path.GetFullPath(value);
				System.IO.Directory.CreateDirectory(dataFolder);
			}
		}

		public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

		/// <summary>Runs an action at the start of the next frame (SDK callbacks arrive this way).</summary>
		public static void NextFrame(Action action) { nextFrame.Add(action); }

		// ---------------------------------------------------------------- registry
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> AllObjects() { return objects.ToArray().Where(o => !o.destroyed); }
		// A snapshot, for passes that run no game code.
		internal static GameObject[] LiveObjects() { return objects.ToArray(); }

		/// <summary>The path of names from the root to this object.</summary>
		public static string PathOf(Transform t)
		{
			string path = t.name;
			for (Transform p = t.parentValue; p != null; p = p.parentValue) path = p.name + "/" + path;
			return path;
		}

		// ---------------------------------------------------------------- life cycle
		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (buildingScene != null) { pendingBuild.Add(c); return; }
			FillPlaceholders(c);
			if (c is Behaviour && c.gameObject.activeInHierarchy) Refresh(c.gameObject, false);
		}

		internal static void RegisterQuiet(Component c) { if (c is MonoBehaviour mb) behaviours.Add(mb); }

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (buildingScene != null || wasActive == go.activeInHierarchy) return;
			Refresh(go, true);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (buildingScene != null || b.IsDead) return;
			RefreshOne(b);
		}

		// Brings every behaviour of the object (and its children) in line with its activation: Awake, OnEnable, OnDisable.
		static void Refresh(GameObject go, bool children)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && !b.destroyed) RefreshOne(b);
			if (children)
				foreach (Transform t in go.transform.ChildrenSnapshot()) Refresh(t.gameObject, true);
		}

		static void RefreshOne(Behaviour b)
		{
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			bool shouldRun = active && b.enabledValue && !b.IsDead;
			if (shouldRun && !b.onEnableCalled)
			{
				b.onEnableCalled = true;
				Send(b, "OnEnable");
			}
			else if (!shouldRun && b.onEnableCalled)
			{
				b.onEnableCalled = false;
				Send(b, "OnDisable");
			}
			if (!b.gameObject.activeInHierarchy && b is MonoBehaviour mb) StopCoroutines(mb, c => true);
		}

		internal static void Send(Component c, string message, object arg = null)
		{
			if (!(c is MonoBehaviour)) return;
			Messages.Call(c, message, arg, arg != null);
		}

		internal static void ReportException(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			string text = e.ToString();
			// like Unity's console with collapse on: a repeated exception is printed once
			if (!Exceptions.Contains(text)) Console.Error.WriteLine("Exception: " + text);
			Exceptions.Add(text);
		}

		// ---------------------------------------------------------------- placeholders
		static readonly Assembly stubs = typeof(Object).Assembly;

		// Null public or [SerializeField] fields of engine and asset types get a blank object named after the field;
		// the game's own types are left alone, and arrays and lists come empty, as Unity deserializes them.
		// Only the game's components are filled.
		internal static void FillPlaceholders(Component c)
		{
			Type type = c.GetType();
			if (type.Assembly == stubs) return;
			for (Type t = type; t != null && t.Assembly != stubs; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Cloner.IsSerialized(f)) continue;
					Type ft = f.FieldType;
					// serialized arrays and lists come out of Unity's deserialization empty, never null
					if ((ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))) && ReferenceEquals(f.GetValue(c), null))
					{
						Type element = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
						if (element.IsPrimitive || element.IsEnum || element == typeof(string) || typeof(Object).IsAssignableFrom(element) || element.IsDefined(typeof(SerializableAttribute), false))
							f.SetValue(c, ft.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(ft));
						continue;
					}
					if (ft.Assembly != stubs || ft.IsAbstract || !ft.IsClass || !ReferenceEquals(f.GetValue(c), null)) continue;
					if (typeof(Object).IsAssignableFrom(ft)) f.SetValue(c, MakePlaceholder(ft, f.Name, c.transform));
					else if (ft.IsDefined(typeof(SerializableAttribute), false)) f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
		}

		static Object MakePlaceholder(Type ft, string name, Transform parent)
		{
			if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
			{
				GameObject go = new GameObject(name);
				go.transform.SetParentQuiet(parent);
				if (ft == typeof(GameObject)) return go;
				if (ft == typeof(Transform)) return go.transform;
				return go.AddComponent(ft);
			}
			Object asset = (Object)Activator.CreateInstance(ft, true);
			asset.name = name;
			return asset;
		}

		// ---------------------------------------------------------------- destroy
		internal static void ScheduleDestroy(Object obj, float delay) { destroyQueue.Add((obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.ChildrenSnapshot()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
				go.transform.destroyed = true;
				go.destroyed = true;
				go.transform.SetParentQuiet(null);
				objects.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b)
			{
				if (b.onEnableCalled) { b.onEnableCalled = false; Send(b, "OnDisable"); }
				if (b.awoken) Send(b, "OnDestroy");
			}
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, x => true);
				CancelInvokes(mb, null);
				behaviours.Remove(mb);
			}
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && which(c)) Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				bool more;
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { ReportException(e); Finish(c); return; }
				if (c.done) return;
				if (!more) { Finish(c); return; }
				object y = c.routine.Current;
				c.startedFrame = Time.frameCount;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction))
				{
					Coroutine child = StartCoroutine(c.owner, nested);
					if (child.done) continue;
					c.waitingFor = child;
					return;
				}
				c.waitingFor = y;
				if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			object y = c.waitingFor;
			if (c.startedFrame >= Time.frameCount && !(y is WaitForEndOfFrame)) return false;
			switch (y)
			{
				case WaitForSeconds _: return Time.time >= c.resumeAt - 1e-5f;
				case Coroutine child: return child.done;
				case AsyncOperation op: return op.isDone;
				case CustomYieldInstruction ci:
					try { return !ci.keepWaiting; }
					catch (Exception e) { ReportException(e); Finish(c); return false; }
				case WaitForEndOfFrame _: return false;
				case WaitForFixedUpdate _: return false;
				default: return true;
			}
		}

		static void ResumeCoroutines(Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.IsDead) { if (!c.done) Finish(c); continue; }
				if (which(c)) Step(c);
			}
		}

		// ---------------------------------------------------------------- invoke
		class InvokeEntry { public MonoBehaviour owner; public string method; public float at; public float rate; }

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, rate = rate });
		}
		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.IsDead) { invokes.Remove(i); continue; }
				if (Time.time < i.at - 1e-5f) continue;
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				if (!Messages.Call(i.owner, i.method, null, false))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		// ---------------------------------------------------------------- scenes
		internal class SceneOperation
		{
			public string name;
			public bool additive, unload;
			public int framesLeft;
			public AsyncOperation op;
		}

		internal static AsyncOperation QueueScene(string name, bool additive, bool unload, int frames)
		{
			if (!unload && !sceneBuilders.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			sceneOperations.Add(new SceneOperation { name = name, additive = additive, unload = unload, framesLeft = frames, op = op });
			return op;
		}

		// Loads run one at a time, in order: progress climbs to 0.9 and holds there until activation is allowed.
		static void RunSceneOperations()
		{
			while (sceneOperations.Count > 0)
			{
				SceneOperation s = sceneOperations[0];
				if (s.unload)
				{
					sceneOperations.RemoveAt(0);
					UnloadNow(s.name);
					s.op.Complete();
					continue;
				}
				if (s.framesLeft > 0)
				{
					s.framesLeft--;
					s.op.progressValue = Math.Min(0.9f, s.op.progressValue + 0.3f);
					return;
				}
				s.op.progressValue = 0.9f;
				if (!s.op.allowSceneActivation) return;
				sceneOperations.RemoveAt(0);
				LoadNow(s.name, s.additive);
				s.op.Complete();
			}
		}

		static void LoadNow(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parentValue == null && go.sceneValue.name != DontDestroyScene.name) DestroyNow(go);
				loadedScenes.Clear();
			}
			loadedScenes.Remove(name);
			loadedScenes.Add(name);
			if (!additive) activeScene = new Scene(name);
			Build(name);
		}

		static void UnloadNow(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentValue == null && go.sceneValue.name == name) DestroyNow(go);
			loadedScenes.Remove(name);
		}

		// The builder creates the scene's objects; their Awake and OnEnable run once all of them exist, as in Unity.
		static void Build(string name)
		{
			string outer = buildingScene;
			buildingScene = name;
			int first = pendingBuild.Count;
			try { sceneBuilders[name](); }
			finally { buildingScene = outer; }
			List<Component> built = pendingBuild.GetRange(first, pendingBuild.Count - first);
			pendingBuild.RemoveRange(first, pendingBuild.Count - first);
			foreach (Component c in built) if (!c.destroyed) FillPlaceholders(c);
			foreach (Component c in built)
				if (c is Behaviour b && !b.destroyed && b.gameObject.activeInHierarchy) RefreshOne(b);
		}

		// ---------------------------------------------------------------- the frame
		public static void Frame()
		{
			Time.Advance(FrameTime);

			List<Action> actions = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action a in actions)
			{
				try { a(); }
				catch (Exception e) { ReportException(e); }
			}
			RunSceneOperations();

			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				RunStarts();
				InFixedUpdate = true;
				try
				{
					foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb)) Tick(mb, 1);
					Physics.Step(Time.fixedDeltaTime);
				}
				finally { InFixedUpdate = false; }
				ResumeCoroutines(c => c.waitingFor is WaitForFixedUpdate);
			}

			RunStarts();
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb)) Tick(mb, 0);
			RunInvokes();
			ResumeCoroutines(c => !(c.waitingFor is WaitForEndOfFrame || c.waitingFor is WaitForFixedUpdate) && Ready(c));
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb)) Tick(mb, 2);
			ResumeCoroutines(c => c.waitingFor is WaitForEndOfFrame);

			foreach (var d in destroyQueue.ToArray())
			{
				if (Time.time + 1e-5f < d.at) continue;
				destroyQueue.Remove(d);
				if (!ReferenceEquals(d.obj, null) && !d.obj.destroyed) DestroyNow(d.obj);
			}
			keysDown.Clear();
			keysUp.Clear();
		}

		static readonly string[] tickNames = { "Update", "FixedUpdate", "LateUpdate" };

		// Update, FixedUpdate and LateUpdate run every frame: each behaviour binds them once as delegates.
		static void Tick(MonoBehaviour mb, int which)
		{
			if (mb.ticks == null)
			{
				mb.ticks = new Action[3];
				for (int i = 0; i < 3; i++)
				{
					MethodInfo m = Messages.FindOne(mb.GetType(), tickNames[i], false);
					if (m != null && m.ReturnType == typeof(void) && m.GetParameters().Length == 0)
						mb.ticks[i] = (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
				}
			}
			Action tick = mb.ticks[which];
			if (tick == null) return;
			try { tick(); }
			catch (Exception e) { ReportException(e); }
		}

		static bool Runs(MonoBehaviour mb) { return mb.started && !mb.IsDead && mb.enabledValue && mb.gameObject.activeInHierarchy; }

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started || !mb.awoken || mb.IsDead || !mb.enabledValue || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				Send(mb, "Start");
			}
		}

		/// <summary>Runs frames for that many simulated seconds.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Runs frames until the condition holds, at most that many simulated seconds; tells whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			for (float t = 0; t < maxSeconds; t += FrameTime)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		// ---------------------------------------------------------------- the player's input
		// The input method of a stand-in's component (tk2dUIItem's SimulateTap, ...), or null.
		static MethodInfo Simulation(Component c, string name)
		{
			return c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		/// <summary>Taps the active object of that name: its tk2dUIItem (or OnMouseDown) receives the touch. False if nothing took it.
		/// Of several active objects of that name, the first that takes the touch gets it.</summary>
		public static bool Tap(string objectName)
		{
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy && go.name == objectName && Tap(go)) return true;
			return false;
		}

		public static bool Tap(GameObject go)
		{
			bool done = false;
			foreach (Component c in go.components.ToArray())
			{
				MethodInfo m = Simulation(c, "SimulateTap");
				if (m == null || c.destroyed) continue;
				if (!(m.Invoke(c, null) is bool hit) || hit) done = true;
			}
			// as in Unity, OnMouseDown needs an enabled collider on the object
			Collider collider = go.GetComponent<Collider>();
			if (!done && collider != null && collider.enabled)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && Messages.FindOne(c.GetType(), "OnMouseDown", false) != null)
					{
						Send(c, "OnMouseDown");
						done = true;
					}
			return done;
		}

		/// <summary>Holds a touch on the active object of that name (its tk2dUIItem) for that many simulated seconds, then
		/// releases it over the object. False if nothing took it.</summary>
		public static bool Hold(string objectName, float seconds)
		{
			foreach (GameObject go in AllObjects())
			{
				if (!go.activeInHierarchy || go.name != objectName) continue;
				List<Component> held = new List<Component>();
				foreach (Component c in go.components.ToArray())
				{
					MethodInfo m = Simulation(c, "SimulateDown");
					if (m != null && !c.destroyed && (bool)m.Invoke(c, null)) held.Add(c);
				}
				if (held.Count == 0) continue;
				Run(seconds);
				foreach (Component c in held)
					if (!c.destroyed) Simulation(c, "SimulateUp").Invoke(c, null);
				return true;
			}
			return false;
		}

		/// <summary>Types a text into the active text input of that name. False if none.</summary>
		public static bool Type(string objectName, string text)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) return false;
			foreach (Component c in go.components.ToArray())
			{
				MethodInfo m = Simulation(c, "SimulateType");
				if (m == null) continue;
				m.Invoke(c, new object[] { text });
				return true;
			}
			return false;
		}

		/// <summary>Presses a key: Input.GetKeyDown is true during the next frame, GetKeyUp when it is released.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }
		internal static bool KeyDown(KeyCode k) { return keysDown.Contains(k); }
		internal static bool KeyUp(KeyCode k) { return keysUp.Contains(k); }

		/// <summary>The renderer's stand-in: the texts of active objects with their paths (under the named object, if given).</summary>
		public static List<string> Look(string objectName = null)
		{
			List<string> lines = new List<string>();
			IEnumerable<GameObject> roots;
			if (objectName != null)
			{
				GameObject go = GameObject.Find(objectName);
				roots = go == null ? new GameObject[0] : new[] { go };
			}
			else roots = AllObjects().Where(o => o.transform.parentValue == null);
			foreach (GameObject root in roots) Collect(root, lines);
			return lines;
		}

		static void Collect(GameObject go, List<string> lines)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components)
			{
				if (c.destroyed || c.GetType().Assembly != stubs || (c is Behaviour b && !b.enabledValue)) continue;
				PropertyInfo p = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public);
				if (p == null || p.PropertyType != typeof(string)) continue;
				string text = p.GetValue(c) as string;
				if (!string.IsNullOrEmpty(text)) lines.Add(PathOf(go.transform) + ": " + text.Replace("\n", " | "));
			}
			foreach (Transform t in go.transform.ChildrenSnapshot()) Collect(t.gameObject, lines);
		}

		/// <summary>The application goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused = true)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.IsDead && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationPause", paused);
		}

		/// <summary>The player quits: OnApplicationQuit, then every object is destroyed.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.IsDead && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationQuit");
			Reset();
		}

		/// <summary>Drops every object and all state: the next start is a fresh launch (the data folder stays).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); nextFrame.Clear();
			sceneOperations.Clear(); loadedScenes.Clear(); pendingBuild.Clear(); buildingScene = null;
			keysDown.Clear(); keysUp.Clear(); Exceptions.Clear();
			activeScene = new Scene("");
			Time.Reset();
			Physics.Reset();
			PlayerPrefs.Reload();
			OnReset?.Invoke();
		}

		/// <summary>Launches the game: loads the first scene as Unity does at start and runs its first frame.</summary>
		public static void Launch(string firstScene)
		{
			SceneManager.LoadScene(firstScene);
			Frame();
		}
	}
}
