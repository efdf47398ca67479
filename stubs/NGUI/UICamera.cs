// Stand-in for NGUI's UICamera, written from the game's callers: tells whether the pointer is over the UI,
// sends a tap on the screen to the UI collider under it, and delivers NGUI's press, release and click to a
// UI object given by its hierarchy path (the host's click/press/release commands and the tests use this dispatch).
using System;
using System.Collections.Generic;
using System.Linq;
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

	private static GameObject pressedObject;

	private static float handledTime = -1f;
	#endregion

	#region Methods
	/// <summary>
	/// NGUI's touch: once a frame, a press of the pointer goes to the UI collider under it on the layers of the
	/// UI cameras (the highest camera depth first, then the highest widget depth, then the nearest); its release follows, and the click when it ends on the same object.
	/// </summary>
	private void Update()
	{
		if (UICamera.handledTime == Time.time)
		{
			return;
		}
		UICamera.handledTime = Time.time;
		if (Input.GetMouseButtonDown(0))
		{
			UICamera.pressedObject = UICamera.Raycast(Input.mousePosition);
			if (UICamera.pressedObject != null)
			{
				UICamera.Press(UICamera.pressedObject);
			}
		}
		else if (Input.GetMouseButtonUp(0) && UICamera.pressedObject != null)
		{
			GameObject target = UICamera.pressedObject;
			UICamera.pressedObject = null;
			UICamera.Release(target);
			if (UICamera.Raycast(Input.mousePosition) == target)
			{
				target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private static GameObject Raycast(Vector3 screenPosition)
	{
		foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<UICamera>().Where(c => c.isActiveAndEnabled).Select(c => c.GetComponent<Camera>()).OrderByDescending(c => c.depth))
		{
			RaycastHit[] hits = Physics.RaycastAll(camera.ScreenPointToRay(screenPosition), float.PositiveInfinity, camera.cullingMask);
			if (hits.Length > 0)
			{
				return hits.OrderByDescending(h => UICamera.RaycastDepth(h.collider.gameObject)).First().collider.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// NGUI's order of overlapping colliders: the depth of the widget on the object, else the lowest depth of the widgets in it.
	/// </summary>
	private static int RaycastDepth(GameObject gameObject)
	{
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();
		return widget != null ? widget.depth : widgets.Length > 0 ? widgets.Min(w => w.depth) : 0;
	}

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
