// Stand-in for NGUI's UICamera, written from the game's callers: tells whether the pointer is over the UI,
// and delivers NGUI's press, release and click to a UI object given by its hierarchy path (the host's
// click/press/release commands and the tests use this dispatch).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camera that sends NGUI's events to the UI objects under the pointer.
/// </summary>
public class UICamera : MonoBehaviour
{
	#region Properties
	/// <summary>
	/// Gets whether the pointer is on a UI object: true from a dispatched press until its release.
	/// </summary>
	public static bool isOverUI { get; private set; }
	#endregion

	#region Methods
	/// <summary>
	/// Clicks the UI object at the path: press, release, then NGUI's OnClick (its UIEventTrigger's onClick
	/// and tutorial action, a UIToggle on it flips, every OnClick method on it runs).
	/// Throws InvalidOperationException if no active object is at the path.
	/// </summary>
	public static void Click(string path)
	{
		GameObject target = UICamera.FindActive(path);
		UICamera.Press(target);
		UICamera.Release(target);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Presses the UI object at the path: NGUI's OnPress(true) (its UIEventTrigger's onPress).
	/// Throws InvalidOperationException if no active object is at the path.
	/// </summary>
	public static void Press(string path)
	{
		UICamera.Press(UICamera.FindActive(path));
	}

	/// <summary>
	/// Releases the UI object at the path: NGUI's OnPress(false) (its UIEventTrigger's onRelease).
	/// Throws InvalidOperationException if no active object is at the path.
	/// </summary>
	public static void Release(string path)
	{
		UICamera.isOverUI = false;
		UICamera.Release(UICamera.FindActive(path));
	}

	private static void Press(GameObject target)
	{
		UICamera.isOverUI = true;
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
	}

	private static void Release(GameObject target)
	{
		UICamera.isOverUI = false;
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Finds the object at the exact path from a scene root, else the first active object in the
	/// hierarchy whose full path ends with "/" and the path.
	/// </summary>
	private static GameObject FindActive(string path)
	{
		GameObject found = GameObject.Find(path);
		if (found != null && found.activeInHierarchy)
		{
			return found;
		}
		List<Transform> roots = new List<Transform>();
		foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (transform.parent == null)
			{
				roots.Add(transform);
			}
		}
		foreach (Transform root in roots)
		{
			found = UICamera.FindActive(root, root.name, path);
			if (found != null)
			{
				return found;
			}
		}
		throw new InvalidOperationException(string.Format("UICamera: no active UI object at \"{0}\"", path));
	}

	private static GameObject FindActive(Transform transform, string fullPath, string path)
	{
		if (!transform.gameObject.activeInHierarchy)
		{
			return null;
		}
		if (fullPath == path || fullPath.EndsWith("/" + path, StringComparison.Ordinal))
		{
			return transform.gameObject;
		}
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			GameObject found = UICamera.FindActive(child, fullPath + "/" + child.name, path);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
	#endregion
}
