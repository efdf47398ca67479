// Stands in for the Unity engine: the player loop that the host and the tests drive, frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// The host's hold on the engine: runs frames and resets the scene. Not a Unity API.
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 30f;

		private static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Scheduled> scheduled = new List<Scheduled>();
		private static readonly List<Object> pendingDestroy = new List<Object>();
		private static int frame;

		private class Scheduled
		{
			public float time;
			public Action action;
		}

		internal static void AddRoot(GameObject gameObject) { if (!roots.Contains(gameObject)) roots.Add(gameObject); }
		internal static void RemoveRoot(GameObject gameObject) { roots.Remove(gameObject); }
		internal static IEnumerable<GameObject> Roots() { return roots.ToArray(); }

		/// Every object of the scene, depth first.
		public static List<GameObject> SceneObjects()
		{
			return roots.ToArray().Where(r => !r.destroyed).SelectMany(r => r.transform.Descendants(true)).ToList();
		}

		/// Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, then the destroys of the frame.
		public static void Step(float deltaTime = FrameTime)
		{
			frame++;
			Time.Advance(deltaTime);
			Input.BeginFrame();

			foreach (Scheduled entry in scheduled.Where(s => s.time <= Time.time).ToList())
			{
				scheduled.Remove(entry);
				entry.action();
			}

			List<MonoBehaviour> behaviours = LiveBehaviours();
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.isActiveAndEnabled && !behaviour.started)
				{
					behaviour.started = true;
					Messages.Send(behaviour, "Start", null);
				}
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.isActiveAndEnabled && behaviour.started) Messages.Send(behaviour, "Update", null);

			foreach (Coroutine coroutine in coroutines.ToArray())
				if (coroutine.frame < frame) Advance(coroutine);
			coroutines.RemoveAll(c => c.done);

			foreach (MonoBehaviour behaviour in LiveBehaviours())
				if (behaviour.isActiveAndEnabled && behaviour.started) Messages.Send(behaviour, "LateUpdate", null);

			foreach (Object obj in pendingDestroy.ToArray()) obj.DestroyNow();
			pendingDestroy.Clear();
			Input.EndFrame();
		}

		/// Runs frames for the given time.
		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1E-04f; t += FrameTime) Step(FrameTime);
		}

		/// Destroys the whole scene and forgets what was loaded, as a fresh start of the player.
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray()) root.DestroyNow();
			roots.Clear();
			coroutines.Clear();
			scheduled.Clear();
			pendingDestroy.Clear();
			Resources.ClearCache();
			frame = 0;
			Time.Reset();
			Input.Reset();
		}

		/// Sends a message (e.g. OnApplicationPause) to every live MonoBehaviour, as Unity does to the scene.
		public static void Broadcast(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in LiveBehaviours()) Messages.Send(behaviour, methodName, value);
		}

		private static List<MonoBehaviour> LiveBehaviours()
		{
			return ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		/// Every active object of the scene, depth first.
		internal static List<GameObject> ActiveObjects()
		{
			List<GameObject> active = new List<GameObject>();
			foreach (GameObject root in roots.ToArray())
				if (!root.destroyed && !root.isAsset) AddActive(root, active);
			return active;
		}

		private static void AddActive(GameObject gameObject, List<GameObject> active)
		{
			if (!gameObject.activeSelf) return;
			active.Add(gameObject);
			foreach (Transform child in gameObject.transform.children) AddActive(child.gameObject, active);
		}

		internal static void DestroyAtEndOfFrame(Object obj) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }

		internal static void Schedule(float delay, Action action)
		{
			scheduled.Add(new Scheduled { time = Time.time + delay, action = action });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine coroutine in coroutines)
				if (coroutine.owner == (object)owner && (match == null || match(coroutine))) coroutine.done = true;
		}

		/// Runs a coroutine on to its next yield, once what it waits for is over.
		private static void Advance(Coroutine coroutine)
		{
			if (coroutine.done) return;
			if (coroutine.owner.destroyed || !coroutine.owner.owner.Live) { coroutine.done = true; return; }
			object wait = coroutine.waitingFor;
			if (wait is WaitForSeconds && Time.time < coroutine.resumeTime) return;
			if (wait is Coroutine other && !other.done) return;
			if (wait is AsyncOperation operation && !operation.isDone) return;
			coroutine.frame = frame;
			coroutine.waitingFor = null;
			bool more;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
				more = false;
			}
			if (!more) { coroutine.done = true; return; }
			object current = coroutine.routine.Current;
			if (current is IEnumerator nested) current = StartCoroutine(coroutine.owner, nested, null);
			if (current is WaitForSeconds seconds) coroutine.resumeTime = Time.time + seconds.seconds;
			coroutine.waitingFor = current;
			if (current is Coroutine child && child.done) Advance(coroutine);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitingFor;
		internal float resumeTime;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
