// Stand-in for NGUI's EventDelegate, written from the game's callers: a method, named on a target
// behaviour, that is called (public or not, without arguments) when the delegate runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// A method without arguments, given by its name on a target behaviour, run by NGUI's events.
/// </summary>
[Serializable]
public class EventDelegate
{
	#region Fields
	/// <summary>
	/// The behaviour whose method is called.
	/// </summary>
	public MonoBehaviour target;

	/// <summary>
	/// The name of the method called on the target.
	/// </summary>
	public string methodName;
	#endregion

	#region Methods
	/// <summary>
	/// Creates an empty delegate.
	/// </summary>
	public EventDelegate()
	{
	}

	/// <summary>
	/// Creates a delegate that calls the named method on the target.
	/// </summary>
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	/// <summary>
	/// Runs every delegate of the list, in order.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null)
			{
				list[i].Execute();
			}
		}
	}

	/// <summary>
	/// Calls the method on the target, with the defaults of its optional parameters; false if the target is gone or has no such method.
	/// </summary>
	public bool Execute()
	{
		if (this.target == null || string.IsNullOrEmpty(this.methodName))
		{
			return false;
		}
		MethodInfo method = null;
		for (Type type = this.target.GetType(); type != null && method == null; type = type.BaseType)
		{
			method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.FirstOrDefault(m => m.Name == this.methodName && m.GetParameters().All(p => p.IsOptional));
		}
		if (method == null)
		{
			Debug.LogError(string.Format("Could not find method '{0}' on {1}", this.methodName, this.target.GetType()));
			return false;
		}
		try
		{
			method.Invoke(this.target, method.GetParameters().Select(p => p.DefaultValue).ToArray());
		}
		catch (TargetInvocationException exception)
		{
			ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
		}
		return true;
	}
	#endregion
}
