// Stand-in for the Unity engine's player loop, driven by the host (the console player or a test):
// Awake and OnEnable when a script is added or activated, Start before its first Update, Update
// every frame, then coroutines, then end of frame (WaitForEndOfFrame, Destroy, scene loading).
// Time advances by the host's frame steps, not the clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static string sceneToLoad;
		static bool building;

		/// <summary>Errors and exceptions the game logged, as Unity's console would show them.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static string ActiveScene { get; private set; }

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Destroys every object and builds the named scene now.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("no scene registered as " + name);
			// Every object is destroyed in this stub, unlike Unity's scene loading, which keeps
			// objects marked DontDestroyOnLoad.
			DestroyAll();
			ActiveScene = name;
			Build(build);
		}

		/// <summary>Runs the builder with Awake and OnEnable held back until every object it makes
		/// has its fields set, as Unity does when it loads a scene.</summary>
		public static void Build(Action build)
		{
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) RefreshTree(go);
		}

		internal static void RequestLoad(string name) { sceneToLoad = name; }

		/// <summary>Runs one frame of FrameTime seconds.</summary>
		public static void Frame()
		{
			Time.Advance(FrameTime);
			MonoBehaviour[] snapshot = behaviours.ToArray();
			foreach (MonoBehaviour mb in snapshot)
				if (mb.onEnabled && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					object result = CallMessage(mb, "Start");
					if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
				}
			foreach (MonoBehaviour mb in snapshot)
				if (mb.onEnabled && mb.started && !mb.destroyed) CallMessage(mb, "Update");
			RunCoroutines(false);
			RunCoroutines(true);
			Input.EndFrame();
			foreach (Object obj in destroyQueue.ToArray()) DestroyNow(obj);
			destroyQueue.Clear();
			if (sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
		}

		/// <summary>Runs frames for the given game time.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++) Frame();
		}

		/// <summary>Destroys everything and starts game time, input and saved settings afresh.</summary>
		public static void Reset()
		{
			DestroyAll();
			sceneToLoad = null;
			ActiveScene = null;
			Errors.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
		}

		static void DestroyAll()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		/// <summary>
		/// Neither branch sends OnDestroy in this stub, unlike Unity, which calls OnDestroy on
		/// destroyed scripts that had awoken.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeSelf)
				{
					go.SetActiveQuietly(false);
					RefreshTree(go);
				}
				go.transform.parent?.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) Refresh(mb);
				c.gameObject.components.Remove(c);
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) behaviours.Remove(mb);
			}
			foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) Refresh(mb);
			foreach (Transform child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
		}

		internal static void Refresh(MonoBehaviour mb)
		{
			if (building) return;
			bool active = !mb.destroyed && mb.gameObject.activeInHierarchy;
			if (active && !mb.awoken)
			{
				mb.awoken = true;
				CallMessage(mb, "Awake");
				active = !mb.destroyed && mb.gameObject.activeInHierarchy;
			}
			bool on = active && mb.enabled;
			if (on && !mb.onEnabled)
			{
				mb.onEnabled = true;
				CallMessage(mb, "OnEnable");
			}
			else if (!on && mb.onEnabled)
			{
				mb.onEnabled = false;
				CallMessage(mb, "OnDisable");
			}
			if (!active) StopCoroutines(mb, c => true);
		}

		static object CallMessage(MonoBehaviour mb, string message)
		{
			Type type = mb.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(type, message)] = m;
			}
			return m == null ? null : Call(mb, m, null);
		}

		internal static object Call(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			Errors.Add(e.ToString());
			Console.Error.WriteLine(e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner && which(c)) c.done = true;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				LogException(e);
				c.done = true;
				return;
			}
			c.waitingFor = c.routine.Current;
			c.yieldFrame = Time.frameCount;
			if (c.waitingFor is WaitForSeconds wait) c.resumeTime = Time.timeAsDouble + wait.seconds;
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.waitingFor is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || c.yieldFrame >= Time.frameCount) return false;
			if (c.waitingFor is WaitForSeconds) return Time.timeAsDouble >= c.resumeTime - 1e-5;
			if (c.waitingFor is Coroutine other) return other.done;
			// Any other yielded value, an IEnumerator included, resumes on the next frame in this
			// stub; Unity instead runs a yielded IEnumerator as a nested coroutine and waits for
			// it to finish.
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c, endOfFrame)) Step(c);
			coroutines.RemoveAll(c => c.done);
		}
	}
}
