// Stand-in for the Unity player loop: the host-facing part of the engine stand-in. A test or the
// example builds objects as a scene would, then runs frames (Start, Update, coroutines, Invoke,
// LateUpdate, end of frame, then a pending scene load) with a given time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public bool endOfFrame;
			public double resumeAt;
			public int frame;
		}

		class Delayed
		{
			public MonoBehaviour owner;
			public string method;
			public double time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Delayed> invokes = new List<Delayed>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int frameCount;
		static double now;
		internal static string sceneToLoad;

		/// <summary>Runs one frame of the given length in seconds, scaled by Time.timeScale.</summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			now += Time.deltaTime;

			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.started && Running(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			Broadcast("Update");
			foreach (Routine routine in routines.Where(r => !r.endOfFrame && r.frame < frameCount && r.resumeAt <= now).ToArray())
				Resume(routine);
			foreach (Delayed call in invokes.Where(c => c.time <= now).ToArray())
			{
				invokes.Remove(call);
				Call(call.owner, call.method);
			}
			Broadcast("LateUpdate");
			foreach (Routine routine in routines.Where(r => r.endOfFrame).ToArray())
				Resume(routine);

			// A load here only destroys every root object and renames the active scene at the end
			// of the frame. Unity also builds the new scene's objects.
			if (sceneToLoad != null)
			{
				DestroyAll();
				SceneManagement.SceneManager.activeScene = sceneToLoad;
				sceneToLoad = null;
			}
		}

		/// <summary>Runs frames of the given length until the given seconds have passed.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (int i = (int)Math.Ceiling(seconds / deltaTime); i > 0; i--)
				Frame(deltaTime);
		}

		/// <summary>Destroys every object and forgets pending work and time, as a fresh start.</summary>
		public static void Reset()
		{
			DestroyAll();
			routines.Clear();
			invokes.Clear();
			sceneToLoad = null;
			now = 0;
			Time.timeScale = 1;
		}

		static void DestroyAll()
		{
			foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToArray())
				Destroy(gameObject);
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		static bool Running(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.started && Running(behaviour))
					Call(behaviour, message);
			}
		}

		static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			foreach (Transform child in root.transform.children.ToArray())
				list.AddRange(Subtree(child.gameObject));
			return list;
		}

		/// <summary>
		/// Makes a change to the hierarchy, then wakes and enables what it activated and disables what it
		/// deactivated, parents first.
		/// </summary>
		internal static void Change(GameObject root, Action change)
		{
			List<GameObject> subtree = Subtree(root);
			bool[] before = subtree.Select(o => o.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < subtree.Count; i++)
			{
				bool now = subtree[i].activeInHierarchy;
				if (now == before[i])
					continue;
				foreach (MonoBehaviour behaviour in subtree[i].components.OfType<MonoBehaviour>().ToArray())
				{
					if (subtree[i].activeInHierarchy != now)
						break;
					if (now)
						Enable(behaviour);
					else
					{
						StopCoroutines(behaviour);
						if (behaviour.enabled)
							Call(behaviour, "OnDisable");
					}
				}
			}
		}

		internal static void Enable(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			if (Running(behaviour))
				Call(behaviour, "OnEnable");
		}

		internal static void Destroy(GameObject root)
		{
			List<GameObject> subtree = Subtree(root);
			Change(root, () => subtree.ForEach(o => o.destroyed = true));
			root.transform.parent?.children.Remove(root.transform);
			foreach (GameObject gameObject in subtree)
			{
				objects.Remove(gameObject);
				gameObject.components.ForEach(c => c.destroyed = true);
				invokes.RemoveAll(c => ReferenceEquals(c.owner.gameObject, gameObject));
			}
		}

		/// <summary>Calls a message method, private ones too, if the target's type has it.</summary>
		internal static void Call(object target, string message, params object[] args)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, message, args.Length), out MethodInfo method))
			{
				method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				methods[(type, message, args.Length)] = method;
			}
			try
			{
				method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// An exception in a message is rethrown to whoever ran the frame and stops the
				// rest of it. Unity logs such an exception and carries on with the other scripts.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator enumerator)
		{
			Routine routine = new Routine { owner = owner };
			routine.stack.Push(enumerator);
			routines.Add(routine);
			Resume(routine);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			routines.RemoveAll(r => ReferenceEquals(r.owner, owner));
		}

		static void Resume(Routine routine)
		{
			if (!routines.Contains(routine))
				return;
			while (routine.stack.Count > 0)
			{
				IEnumerator top = routine.stack.Peek();
				if (!top.MoveNext())
				{
					routine.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					routine.stack.Push(nested);
					continue;
				}
				routine.endOfFrame = top.Current is WaitForEndOfFrame;
				routine.resumeAt = top.Current is WaitForSeconds wait ? now + wait.seconds : 0;
				routine.frame = frameCount;
				return;
			}
			routines.Remove(routine);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Delayed { owner = owner, method = method, time = now + delay });
		}
	}
}
