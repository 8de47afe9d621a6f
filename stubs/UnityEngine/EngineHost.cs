// Stand-in for the engine's player loop: the host's entry that runs frames, the life cycle calls and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's side of the engine: builds scenes in code and runs their frames.</summary>
	public static class EngineHost
	{
		private sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public object wait;
			public int frame;
			public float resumeAt;
		}

		/// <summary>
		/// Every frame lasts exactly this long, so Time.deltaTime never varies, unlike Unity, where
		/// it follows the real frame time.
		/// </summary>
		public const float DeltaTime = 1f / 60f;
		public static readonly List<string> Logs = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static List<Routine> routines = new List<Routine>();
		private static int frameCount;
		private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static void NewScene()
		{
			// The old scene's objects are only marked destroyed: no OnDisable or OnDestroy runs,
			// unlike Unity, which calls both when a scene unloads.
			foreach (GameObject gameObject in objects)
				gameObject.destroyed = true;
			objects.Clear();
			destroyQueue.Clear();
			routines.Clear();
			keysDown.Clear();
			Logs.Clear();
			frameCount = 0;
			Time.time = 0;
			Application.isEditor = false;
			Debug.isDebugBuild = false;
		}

		/// <summary>Makes a new object holding a T; an inactive one wakes when the caller activates it.</summary>
		public static T Create<T>(string name = null, Transform parent = null, bool active = true) where T : Component
		{
			var gameObject = new GameObject(name ?? typeof(T).Name);
			gameObject.SetActive(false);
			if (parent != null)
				gameObject.transform.SetParent(parent);
			T component = gameObject.AddComponent<T>();
			gameObject.SetActive(active);
			return component;
		}

		/// <summary>Sets a field as the scene file would, private and inherited ones too.</summary>
		public static void SetField(object target, string fieldName, object value)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(fieldName, AnyInstance);
				if (field != null)
				{
					field.SetValue(target, value);
					return;
				}
			}
			throw new MissingFieldException(target.GetType().Name, fieldName);
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
				RunFrame();
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames(Mathf.CeilToInt(seconds / DeltaTime));
		}

		public static void RunFrame(params KeyCode[] keys)
		{
			frameCount++;
			keysDown.Clear();
			keysDown.UnionWith(keys);
			Time.deltaTime = DeltaTime;
			Time.time += DeltaTime;

			foreach (MonoBehaviour behaviour in Running().Where(b => !b.started).ToList())
			{
				behaviour.started = true;
				if (Call(behaviour, "Start") is IEnumerator routine)
					StartCoroutine(behaviour, routine);
			}
			foreach (MonoBehaviour behaviour in Running().Where(b => b.started).ToList())
				if (IsRunning(behaviour))
					Call(behaviour, "Update");

			// Any yielded value other than WaitForEndOfFrame or WaitForSeconds resumes on the next
			// frame, a returned Coroutine too, unlike Unity, which waits for a yielded coroutine
			// to finish.
			Resume(r => !(r.wait is WaitForEndOfFrame) && r.frame < frameCount && Time.time >= r.resumeAt);
			Resume(r => r.wait is WaitForEndOfFrame && r.frame <= frameCount);

			foreach (Object obj in destroyQueue.ToList())
				DestroyNow(obj);
			destroyQueue.Clear();
			keysDown.Clear();
		}

		public static void Write(string line)
		{
			Logs.Add(line);
			Console.WriteLine(line);
		}

		private static IEnumerable<MonoBehaviour> Running()
		{
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(IsRunning);
		}

		private static bool IsRunning(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
		}

		internal static void Activate(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				Call(behaviour, "OnEnable");
		}

		internal static void Deactivate(MonoBehaviour behaviour)
		{
			if (behaviour.awoken && behaviour.enabled)
				Call(behaviour, "OnDisable");
			StopCoroutines(behaviour);
		}

		/// <summary>Calls a method by name as the engine does, private ones too; with a value, a one-parameter method.</summary>
		internal static object Call(MonoBehaviour target, string methodName, object value = null, bool message = false)
		{
			for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethods(AnyInstance).FirstOrDefault(m => m.Name == methodName
					&& (m.GetParameters().Length == 0 || message && m.GetParameters().Length == 1));
				if (method == null)
					continue;
				try
				{
					return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
			return new Coroutine();
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			routines.RemoveAll(r => r.owner == owner);
		}

		private static void Step(Routine routine)
		{
			if (!routine.steps.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.wait = routine.steps.Current;
			routine.frame = frameCount;
			routine.resumeAt = routine.wait is WaitForSeconds delay ? Time.time + delay.seconds : 0;
		}

		private static void Resume(Func<Routine, bool> isDue)
		{
			foreach (Routine routine in routines.Where(isDue).ToList())
			{
				if (routines.Contains(routine) && routine.owner.gameObject.activeInHierarchy && !routine.owner.destroyed)
					Step(routine);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj != null && !destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject gameObject)
			{
				foreach (Transform child in gameObject.transform.children.ToList())
					DestroyNow(child.gameObject);
				foreach (Component component in gameObject.components.ToList())
					DestroyNow(component);
				gameObject.transform.parent = null;
				gameObject.destroyed = true;
				objects.Remove(gameObject);
			}
			else if (obj is Component component)
			{
				if (component is MonoBehaviour behaviour)
				{
					if (component.gameObject.activeInHierarchy)
						Deactivate(behaviour);
					Call(behaviour, "OnDestroy");
				}
				component.destroyed = true;
				if (!(component is Transform))
					component.gameObject.components.Remove(component);
			}
		}
	}
}
