// Stand-in for the Unity player loop. Host is not Unity API: the example and the tests call it to run frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<Type, int> executionOrders = new Dictionary<Type, int>();
		static float fixedTimeAccumulator;

		public static readonly List<string> Errors = new List<string>();

		internal static IEnumerable<GameObject> Objects
		{
			get { return objects; }
		}

		// Destroys every object, kept ones included, and starts time, input and resources afresh.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			Errors.Clear();
			fixedTimeAccumulator = 0f;
			SetScreen(1920, 1080);
			SetDeviceModel("PC");
			Time.Reset();
			Input.Reset();
			Resources.Clear();
			SceneManagement.SceneManager.Reset();
		}

		public static void Touch(float x, float y)
		{
			Input.Press(new Vector2(x, y));
		}

		public static void Release()
		{
			Input.Release();
		}

		public static void PressKey(KeyCode key)
		{
			Input.PressKey(key);
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetDeviceModel(string model)
		{
			SystemInfo.deviceModel = model;
		}

		public static void Run(float seconds, float frameTime = 1f / 60f)
		{
			for (float elapsed = 0f; elapsed < seconds - 1e-5f; elapsed += frameTime)
			{
				Frame(frameTime);
			}
		}

		public static void Frame(float frameTime = 1f / 60f)
		{
			SceneManagement.SceneManager.ActivatePending();
			Time.Advance(frameTime);
			Input.BeginFrame();
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.started && Live(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
			}
			fixedTimeAccumulator += Time.deltaTime;
			while (fixedTimeAccumulator >= Time.fixedDeltaTime && Time.timeScale > 0f)
			{
				fixedTimeAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Each("FixedUpdate");
				Time.inFixedStep = false;
				Physics.CheckTriggers();
			}
			Each("Update");
			foreach (Coroutine routine in coroutines.ToList())
			{
				Advance(routine);
			}
			coroutines.RemoveAll(routine => routine.done);
			Each("LateUpdate");
			EndOfFrame();
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).OrderBy(ExecutionOrder).ToList();
		}

		static int ExecutionOrder(MonoBehaviour behaviour)
		{
			int order;
			if (!executionOrders.TryGetValue(behaviour.GetType(), out order))
			{
				DefaultExecutionOrder attribute = (DefaultExecutionOrder)Attribute.GetCustomAttribute(behaviour.GetType(), typeof(DefaultExecutionOrder));
				order = attribute == null ? 0 : attribute.order;
				executionOrders[behaviour.GetType()] = order;
			}
			return order;
		}

		static bool Live(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.started && Live(behaviour))
				{
					Call(behaviour, method, null);
				}
			}
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Wake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && !behaviour.awakened && !behaviour.destroyed)
			{
				behaviour.awakened = true;
				Call(behaviour, "Awake", null);
				if (behaviour.enabled)
				{
					Call(behaviour, "OnEnable", null);
				}
			}
		}

		internal static void WakeHierarchy(GameObject go)
		{
			if (go.template || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go.components.ToList())
			{
				Wake(component);
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				WakeHierarchy(child.gameObject);
			}
		}

		internal static MethodInfo Method(Type type, string name, int parameterCount)
		{
			string key = type.FullName + "." + name + "/" + parameterCount;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethods(Members | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
				}
				methods[key] = method;
			}
			return method;
		}

		// Calls a life-cycle or message method by name, as Unity does; an exception is logged and the frame goes on.
		internal static bool Call(MonoBehaviour behaviour, string name, object[] arguments)
		{
			MethodInfo method = Method(behaviour.GetType(), name, arguments == null ? 0 : arguments.Length);
			if (method == null)
			{
				return false;
			}
			try
			{
				object result = method.Invoke(behaviour, arguments);
				if (result is IEnumerator routine)
				{
					StartCoroutine(behaviour, routine, name);
				}
			}
			catch (TargetInvocationException exception)
			{
				LogException(exception.InnerException);
			}
			return true;
		}

		internal static void LogException(Exception exception)
		{
			Errors.Add(exception.ToString());
			Debug.LogError(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine coroutine = new Coroutine { owner = owner, methodName = methodName };
			coroutine.stack.Push(routine);
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine routine in coroutines)
			{
				if (routine.owner == owner && routine.methodName == methodName)
				{
					routine.done = true;
				}
			}
		}

		static void Advance(Coroutine routine)
		{
			if (routine.done)
			{
				return;
			}
			if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy)
			{
				routine.done = true;
				return;
			}
			if (routine.waiting is WaitForSeconds && Time.time < routine.resumeTime)
			{
				return;
			}
			if (routine.waiting is Coroutine inner && !inner.done)
			{
				return;
			}
			Step(routine);
		}

		static void Step(Coroutine routine)
		{
			while (routine.stack.Count > 0)
			{
				IEnumerator current = routine.stack.Peek();
				bool more;
				try
				{
					more = current.MoveNext();
				}
				catch (Exception exception)
				{
					LogException(exception);
					routine.done = true;
					return;
				}
				if (!more)
				{
					routine.stack.Pop();
					continue;
				}
				routine.waiting = current.Current;
				if (current.Current is IEnumerator nested)
				{
					routine.stack.Push(nested);
					continue;
				}
				if (current.Current is WaitForSeconds wait)
				{
					routine.resumeTime = Time.time + wait.seconds;
				}
				return;
			}
			routine.done = true;
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void EndOfFrame()
		{
			List<KeyValuePair<Object, float>> due = destroyQueue.Where(entry => entry.Value <= Time.time).ToList();
			destroyQueue.RemoveAll(due.Contains);
			foreach (KeyValuePair<Object, float> entry in due)
			{
				DestroyNow(entry.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component component in go.components.Skip(1).ToList())
				{
					DestroyNow(component);
				}
				go.transform.SetParent(null, false);
				go.destroyed = go.transform.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component part = obj as Component;
			if (part is Transform && !part.gameObject.destroyed && part.gameObject.transform == part)
			{
				DestroyNow(part.gameObject);
				return;
			}
			obj.destroyed = true;
			if (part is MonoBehaviour behaviour && behaviour.awakened)
			{
				Call(behaviour, "OnDestroy", null);
			}
			if (part != null && !(part is Transform))
			{
				part.gameObject.components.Remove(part);
			}
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static bool held;
		static bool pendingBegin;
		static bool pendingRelease;
		static bool moved;
		static Vector2 touchPosition;
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount
		{
			get { return current.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])current.Clone(); }
		}

		public static Touch GetTouch(int index)
		{
			return current[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		internal static void Reset()
		{
			current = new Touch[0];
			held = pendingBegin = pendingRelease = moved = false;
			pendingKeys.Clear();
			keysDown.Clear();
		}

		internal static void Press(Vector2 position)
		{
			moved = held && position != touchPosition;
			touchPosition = position;
			if (!held)
			{
				pendingBegin = true;
				pendingRelease = false;
			}
		}

		internal static void Release()
		{
			if (held || pendingBegin)
			{
				pendingRelease = true;
			}
		}

		internal static void PressKey(KeyCode key)
		{
			pendingKeys.Add(key);
		}

		internal static void BeginFrame()
		{
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();
			TouchPhase phase;
			if (pendingBegin)
			{
				pendingBegin = false;
				held = true;
				phase = TouchPhase.Began;
			}
			else if (held && pendingRelease)
			{
				pendingRelease = false;
				held = false;
				phase = TouchPhase.Ended;
			}
			else if (held)
			{
				phase = moved ? TouchPhase.Moved : TouchPhase.Stationary;
				moved = false;
			}
			else
			{
				current = new Touch[0];
				return;
			}
			current = new[] { new Touch { position = touchPosition, phase = phase } };
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			if (!held)
			{
				current = new Touch[0];
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		static float frameDeltaTime;
		internal static bool inFixedStep;

		public static float deltaTime
		{
			get { return inFixedStep ? fixedDeltaTime : frameDeltaTime * timeScale; }
		}

		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float frameTime)
		{
			frameDeltaTime = frameTime;
			unscaledDeltaTime = frameTime;
			time += frameTime * timeScale;
			realtimeSinceStartup += frameTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			frameDeltaTime = unscaledDeltaTime = time = 0f;
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; internal set; } = "PC";
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}
	}
}
