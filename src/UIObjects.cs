using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of UI objects of one object type, with the camera that shows them on the group's UI layer
/// </summary>
[Serializable]
public class UIObjects : RENVEVIAClass
{
	#region Fields
	[SerializeField]
	[Tooltip("Object type of the group")]
	private UIObject.ObjectTypes uiObjectType;

	[SerializeField]
	[Tooltip("Prefabs of the UI objects in the group")]
	private List<UIObject> prefabs = new List<UIObject>();

	[NonSerialized]
	private List<UIObject> uiObjects = new List<UIObject>();

	[NonSerialized]
	private UIObject current;

	[NonSerialized]
	private Camera camera;

	[NonSerialized]
	private UICamera uiCamera;
	#endregion

	#region Properties
	/// <summary>
	/// Object type of the group
	/// </summary>
	public UIObject.ObjectTypes UIObjectType
	{
		get
		{
			return uiObjectType;
		}
	}

	/// <summary>
	/// The UI object that is set (shown) in the group
	/// </summary>
	public UIObject Current
	{
		get
		{
			return current;
		}
	}

	/// <summary>
	/// Whether a UI object of the group is set
	/// </summary>
	public bool IsAssigned
	{
		get
		{
			return current.Exists();
		}
	}

	/// <summary>
	/// Camera of the group
	/// </summary>
	public Camera Camera
	{
		get
		{
			return camera;
		}
	}

	/// <summary>
	/// NGUI camera of the group
	/// </summary>
	public UICamera UICamera
	{
		get
		{
			return uiCamera;
		}
	}

	/// <summary>
	/// Each group gets its own Unity layer so that its camera draws only that group. Unlisted types
	/// fall back to layer 0, Unity's Default layer.
	/// </summary>
	private int layer
	{
		get
		{
			switch(uiObjectType)
			{
				case UIObject.ObjectTypes.Menu: return 9;
				case UIObject.ObjectTypes.Popup: return 10;
				case UIObject.ObjectTypes.Message: return 11;
				case UIObject.ObjectTypes.Transition: return 12;
				case UIObject.ObjectTypes.GameView: return 13;
				case UIObject.ObjectTypes.NotificationMessage: return 14;
				default: return 0;
			}
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Creates the camera of the group under the UI root and the group's UI objects under the camera, hidden
	/// </summary>
	/// <param name="uiRoot">Transform of the UI root</param>
	public void Initialize(Transform uiRoot)
	{
		base.Initialize();

		GameObject cameraObject = RENVEVIATools.CreateGameObject(string.Format("{0}Camera", uiObjectType), uiRoot, layer);

		camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 1f;
		// Clips from 10 units behind to 10 units in front of the camera, so UI lying at or
		// slightly behind the camera's z is still drawn.
		camera.nearClipPlane = -10f;
		camera.farClipPlane = 10f;
		// Clears only depth, keeping what lower cameras drew, so the groups stack on one screen.
		camera.clearFlags = CameraClearFlags.Depth;
		// Layer 10 gives mask 1024, that layer alone.
		camera.cullingMask = 1 << layer;
		// NOTE: The game view's UI lies beneath the menus, popups and messages;
		camera.depth = uiObjectType.Equals(UIObject.ObjectTypes.GameView) ? 0 : layer;

		uiCamera = cameraObject.AddComponent<UICamera>();

		foreach(UIObject prefab in prefabs)
		{
			UIObject uiObject = prefab.InstantiateObject(cameraObject.transform, default(Vector3), 0f, 1f, prefab.name, true);
			// Every UI object starts hidden; being set as current does not show it.
			uiObject.gameObject.SetActive(false);
			uiObjects.Add(uiObject);
		}
	}

	/// <summary>
	/// Initializes the UI objects of the given initialize type
	/// </summary>
	/// <param name="initializeType">Initialize type</param>
	public void InitializeObjects(UIObject.InitializeTypes initializeType)
	{
		// Only objects whose InitializeType matches are initialized; the rest wait for a call with
		// their own type.
		uiObjects.HandleAction(o => o.InitializeType.Equals(initializeType), o => o.Initialize());
	}

	/// <summary>
	/// Sets the UI object of type T as the current one (none if the group has no T)
	/// </summary>
	public void Set<T>() where T : UIObject
	{
		// Becomes null when the group has no T.
		current = Get<T>();
	}

	/// <summary>
	/// Unsets the current UI object
	/// </summary>
	public void Unset()
	{
		current = null;
	}

	/// <summary>
	/// Gets the UI object of type T, the current one first
	/// </summary>
	public T Get<T>() where T : UIObject
	{
		// Checked first so that, when the group holds several T, the set one wins over the first
		// in the list.
		if(current is T)
		{
			return (T)current;
		}

		return (T)uiObjects.Find(o => o is T);
	}

	/// <summary>
	/// Gets the UI object of type T by its name
	/// </summary>
	/// <param name="id">Name of the UI object</param>
	public T Get<T>(string id) where T : UIObject
	{
		// Exact, case-sensitive match against the name given at creation, which is the prefab's
		// name.
		return (T)uiObjects.Find(o => o is T && o.name.Equals(id));
	}

	/// <summary>
	/// Gets the UI object by its name
	/// </summary>
	/// <param name="id">Name of the UI object</param>
	public UIObject Get(string id)
	{
		return uiObjects.Find(o => o.name.Equals(id));
	}
	#endregion
}

/// <summary>
/// Drop-down list of UI object groups
/// </summary>
[Serializable]
public class UIObjectsDropDownList : RENVEVIASelectionDropDownList<UIObjects>
{
	#region Constructors
	public UIObjectsDropDownList() : base(false)
	{
	}
	#endregion
}
