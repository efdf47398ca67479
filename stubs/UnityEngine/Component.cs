// Stands in for the Unity engine: Component, Behaviour and MonoBehaviour (messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			// Destroying a Transform here destroys its whole GameObject; Unity refuses to destroy
			// a Transform and logs an error instead.
			if (this is Transform && !owner.destroyed) { owner.DestroyNow(); return; }
			if (this is Behaviour behaviour) behaviour.Refresh(false);
			if (this is MonoBehaviour mono && mono.awoken) Messages.Send(mono, "OnDestroy", null);
			destroyed = true;
			if (!(this is Transform)) owner.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;
		internal bool awoken;
		internal bool onEnableSent;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (owner != null) Refresh(owner.Live);
			}
		}

		public bool isActiveAndEnabled { get { return owner != null && owner.Live && isEnabled && !destroyed; } }

		/// Sends the activation messages that a change of the object's or the component's state calls for.
		internal void Refresh(bool live)
		{
			if (destroyed) return;
			if (live && !awoken)
			{
				awoken = true;
				OnAwake();
				if (destroyed || !owner.Live) return;
			}
			if (live && isEnabled && !onEnableSent)
			{
				onEnableSent = true;
				OnEnabled();
			}
			else if ((!live || !isEnabled) && onEnableSent)
			{
				onEnableSent = false;
				OnDisabled();
			}
			if (!live) OnDeactivated();
		}

		internal virtual void OnAwake() { }
		internal virtual void OnEnabled() { }
		internal virtual void OnDisabled() { }
		internal virtual void OnDeactivated() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal override void OnAwake() { Messages.Send(this, "Awake", null); }
		internal override void OnEnabled() { Messages.Send(this, "OnEnable", null); }
		internal override void OnDisabled() { Messages.Send(this, "OnDisable", null); }
		internal override void OnDeactivated() { EngineLoop.StopCoroutines(this, null); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner == null || !owner.Live)
			{
				Debug.LogError(string.Format("Coroutine couldn't be started because the the game object '{0}' is inactive!", name));
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo method = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
			if (method == null) throw new MissingMethodException(GetType().Name, methodName);
			IEnumerator routine = (IEnumerator)method.Invoke(this, value == null ? null : new[] { value });
			if (owner == null || !owner.Live)
			{
				Debug.LogError(string.Format("Coroutine couldn't be started because the the game object '{0}' is inactive!", name));
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c.methodName == methodName); }

		public void Invoke(string methodName, float time)
		{
			EngineLoop.Schedule(time, () => { if (!destroyed) Messages.Send(this, methodName, null); });
		}
	}

	/// Finds Unity's messages by name, as the engine does, and calls them.
	internal static class Messages
	{
		private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int parameterCount)
		{
			(Type, string, int) key = (type, name, parameterCount);
			if (cache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition);
				if (found != null) break;
			}
			cache[key] = found;
			return found;
		}

		/// Calls the method if the behaviour has it (with the value, or without one); true when it was called.
		internal static bool Send(MonoBehaviour behaviour, string name, object value)
		{
			MethodInfo method = value != null ? Find(behaviour.GetType(), name, 1) : null;
			object[] arguments = null;
			if (method != null) arguments = new[] { value };
			else method = Find(behaviour.GetType(), name, 0);
			if (method == null) return false;
			try
			{
				object result = method.Invoke(behaviour, arguments);
				if (result is IEnumerator routine && behaviour.owner != null && behaviour.owner.Live)
					EngineLoop.StartCoroutine(behaviour, routine, name);
			}
			catch (TargetInvocationException exception)
			{
				Debug.LogException(exception.InnerException);
			}
			return true;
		}
	}
}
