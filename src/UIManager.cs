/*
 * Owns the UI root and one UIObjects group per object type, such as menus, popups and transitions,
 * each with a current object. Initialize creates the root, rescales its height for the screen's
 * aspect ratio and registers every group by type. It must run before the other calls, which index
 * that dictionary. Set and Unset swap a group's current object, disabling the old one before
 * enabling the new. Get, IsActive and the camera lookups map a type to its group through
 * GetObjectType. UILayerActive and HandleGameView read which groups are assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : RENVEVIAManagerInstance<UIManager>
{
	[SerializeField]
	private GameObject uiRootObject;

	private UIRoot uiRoot;

	[SerializeField]
	private UIObjectsDropDownList uiObjects = new UIObjectsDropDownList();

	[SerializeField]
	private ButtonSettingsDropDownList buttonSettings = new ButtonSettingsDropDownList();

	/// <summary>
	/// Holds one entry per UIObjects group, keyed by its UIObjectType; indexing a type that has no
	/// group throws KeyNotFoundException.
	/// </summary>
	private Dictionary<UIObject.ObjectTypes,UIObjects> uiObjectsDictionary = new Dictionary<UIObject.ObjectTypes, UIObjects>();

	public ButtonSettingsDropDownList ButtonSettings
	{
		get
		{
			return this.buttonSettings;
		}
	}

	public UIRoot UIRoot
	{
		get
		{
			return this.uiRoot;
		}
	}

	public bool HandleGameView
	{
		get
		{
			SidebarTab current = this.Get<SidebarMenu>().ActiveSidebarTab;
			// True only while the sidebar menu is enabled, its active tab is none or a
			// WorldMapTab, and no popup, message or transition is assigned.
			return this.Get<SidebarMenu>().enabled && (current.IsNullOrEmpty() || current is WorldMapTab) && (!this.uiObjectsDictionary[UIObject.ObjectTypes.Popup].IsAssigned && !this.uiObjectsDictionary[UIObject.ObjectTypes.Message].IsAssigned) && !this.uiObjectsDictionary[UIObject.ObjectTypes.Transition].IsAssigned;
		}
	}

	public bool UILayerActive(int layer)
	{
		// Checks run from the highest priority down. An assigned notification message makes layer
		// 14 active regardless of the rest. Otherwise a transition allows only 12, then a message
		// only 11, then a popup only 10; e.g. with a popup and a menu both assigned, layer 9
		// returns false.
		if (this.uiObjectsDictionary[UIObject.ObjectTypes.NotificationMessage].IsAssigned && layer.Equals(14))
		{
			return true;
		}
		if (this.uiObjectsDictionary[UIObject.ObjectTypes.Transition].IsAssigned)
		{
			return layer.Equals(12);
		}
		if (this.uiObjectsDictionary[UIObject.ObjectTypes.Message].IsAssigned)
		{
			return layer.Equals(11);
		}
		if (this.uiObjectsDictionary[UIObject.ObjectTypes.Popup].IsAssigned)
		{
			return layer.Equals(10);
		}
		// With only a menu assigned, layer 9 is active, plus 13 while HandleGameView holds; with
		// nothing assigned, every layer is inactive.
		return this.uiObjectsDictionary[UIObject.ObjectTypes.Menu].IsAssigned && ((!this.HandleGameView) ? layer.Equals(9) : (layer.Equals(9) || layer.Equals(13)));
	}

	public float Resolution
	{
		get
		{
			// Aspect ratio rounded to two places, e.g. 1920x1080 gives 1.7778, times 100 is
			// 177.78, which rounds to 178, so 1.78.
			return Mathf.Round((float)Screen.width / (float)Screen.height * 100f) / 100f;
		}
	}

	public float UIResolution
	{
		get
		{
			return Mathf.Round((float)this.uiRoot.manualWidth / (float)this.uiRoot.manualHeight * 100f) / 100f;
		}
	}

	public override void Initialize()
	{
		base.Initialize();
		this.uiRoot = this.uiRootObject.InstantiateGameObject(base.transform, default(Vector3), 0f, 1f, "UI_Root", false).GetComponent<UIRoot>();
		this.uiRoot.originalHeight = this.uiRoot.manualHeight;
		// The right side reads manualHeight before the assignment, so UIResolution still uses the
		// designed size. E.g. a 1280x720 design (1.78) on a 2048x1536 screen (1.33) gives 720 /
		// 1.33 * 1.78 = 963.6, floored to 963.
		this.uiRoot.manualHeight = Mathf.FloorToInt((float)this.uiRoot.manualHeight / this.Resolution * this.UIResolution);
		using (List<UIObjects>.Enumerator enumerator = this.uiObjects.List.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				UIObjects current = enumerator.Current;
				current.Initialize(this.uiRoot.transform);
				// Add throws if two groups share a type.
				this.uiObjectsDictionary.Add(current.UIObjectType, current);
			}
		}
	}

	public void InitializeUIObjects(UIObject.InitializeTypes initializeType)
	{
		using (List<UIObjects>.Enumerator enumerator = this.uiObjects.List.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				UIObjects current = enumerator.Current;
				current.InitializeObjects(initializeType);
			}
		}
	}

	public void Set<T>(UIManager.DisableTypes disableType = UIManager.DisableTypes.Disable, UIManager.EnableTypes enableType = UIManager.EnableTypes.Enable, UIManager.TransitionTypes transitionType = UIManager.TransitionTypes.None) where T : UIObject
	{
		UIObject.ObjectTypes objectType = this.GetObjectType<T>();
		// Types that map to no group are ignored.
		if (objectType.Equals(UIObject.ObjectTypes.UIObject))
		{
			return;
		}
		UIObjects uiObjects = this.uiObjectsDictionary[objectType];
		UIObject uiObject = uiObjects.Current;
		if (uiObject.Exists())
		{
			// The old object is disabled while it is still Current, before the group switches.
			this.Disable(uiObject, disableType);
		}
		uiObjects.Set<T>();
		if (uiObjects.IsAssigned)
		{
			this.Enable(uiObjects.Current, enableType);
		}
	}

	public void Unset(UIObject.ObjectTypes objectType, UIManager.DisableTypes disableType = UIManager.DisableTypes.Disable)
	{
		UIObjects uiObjects = this.uiObjectsDictionary[objectType];
		UIObject uiObject = uiObjects.Current;
		if (uiObject.Exists())
		{
			this.Disable(uiObject, disableType);
		}
		uiObjects.Unset();
	}

	public bool IsActive(UIObject.ObjectTypes objectType)
	{
		return this.uiObjectsDictionary[objectType].IsAssigned;
	}

	public bool IsActive<T>() where T : UIObject
	{
		UIObject.ObjectTypes objectType = this.GetObjectType<T>();
		// Needs an exact runtime type match, so a current object whose type is a subclass of T
		// counts as not active.
		return !objectType.Equals(UIObject.ObjectTypes.UIObject) && (this.uiObjectsDictionary[objectType].IsAssigned && this.uiObjectsDictionary[objectType].Current.GetType().Equals(typeof(T)));
	}

	public T Get<T>() where T : UIObject
	{
		UIObject.ObjectTypes objectType = this.GetObjectType<T>();
		if (objectType.Equals(UIObject.ObjectTypes.UIObject))
		{
			return null;
		}
		return this.uiObjectsDictionary[objectType].Get<T>();
	}

	public Camera GetCamera<T>() where T : UIObject
	{
		UIObject.ObjectTypes objectType = this.GetObjectType<T>();
		if (objectType.Equals(UIObject.ObjectTypes.UIObject))
		{
			return null;
		}
		return this.uiObjectsDictionary[objectType].Camera;
	}

	public UICamera GetUICamera<T>() where T : UIObject
	{
		UIObject.ObjectTypes objectType = this.GetObjectType<T>();
		if (objectType.Equals(UIObject.ObjectTypes.UIObject))
		{
			return null;
		}
		return this.uiObjectsDictionary[objectType].UICamera;
	}

	public T Get<T>(string id) where T : UIObject
	{
		UIObject.ObjectTypes objectType = this.GetObjectType<T>();
		if (objectType.Equals(UIObject.ObjectTypes.UIObject))
		{
			return null;
		}
		return this.uiObjectsDictionary[objectType].Get<T>(id);
	}

	public UIObject Get(string id, UIObject.ObjectTypes objectType)
	{
		return this.uiObjectsDictionary[objectType].Get(id);
	}

	public UIObject.ObjectTypes GetObjectType<T>() where T : UIObject
	{
		UIObject.ObjectTypes result = UIObject.ObjectTypes.UIObject;
		// The first matching base wins. Only GameView also matches itself; for Menu, Popup,
		// Transition, Message and NotificationMessage, IsSubclassOf excludes the class itself, so
		// Get<Menu>() returns null.
		if (typeof(T).IsSubclassOf(typeof(Menu)))
		{
			result = UIObject.ObjectTypes.Menu;
		}
		else if (typeof(T).IsSubclassOf(typeof(Popup)))
		{
			result = UIObject.ObjectTypes.Popup;
		}
		else if (typeof(T).IsSubclassOf(typeof(Transition)))
		{
			result = UIObject.ObjectTypes.Transition;
		}
		else if (typeof(T).Equals(typeof(GameView)) || typeof(T).IsSubclassOf(typeof(GameView)))
		{
			result = UIObject.ObjectTypes.GameView;
		}
		else if (typeof(T).IsSubclassOf(typeof(Message)))
		{
			result = UIObject.ObjectTypes.Message;
		}
		else if (typeof(T).IsSubclassOf(typeof(NotificationMessage)))
		{
			result = UIObject.ObjectTypes.NotificationMessage;
		}
		return result;
	}

	public void HandleAction<T>(Action<T> action) where T : UIObject
	{
		T uiObject = this.Get<T>();
		// The action runs only when Get finds an object.
		if (uiObject.Exists())
		{
			action.Invoke(uiObject);
		}
	}

	private void Enable(UIObject uiObject, UIManager.EnableTypes enableType)
	{
		// Each value enters UIObject's chain at a different depth: Enable also initializes, Show
		// activates the object, and Unlock only sets enabled.
		switch (enableType)
		{
		case UIManager.EnableTypes.Enable:
			uiObject.Enable();
			break;
		case UIManager.EnableTypes.Show:
			uiObject.Show();
			break;
		case UIManager.EnableTypes.Unlock:
			uiObject.Unlock();
			break;
		}
	}

	private void Disable(UIObject uiObject, UIManager.DisableTypes disableType)
	{
		// Disable and Hide deactivate the object; Lock only clears enabled.
		switch (disableType)
		{
		case UIManager.DisableTypes.Disable:
			uiObject.Disable();
			break;
		case UIManager.DisableTypes.Hide:
			uiObject.Hide();
			break;
		case UIManager.DisableTypes.Lock:
			uiObject.Lock();
			break;
		}
	}

	public enum EnableTypes
	{
		Enable,
		Show,
		Unlock
	}

	public enum DisableTypes
	{
		Disable,
		Hide,
		Lock
	}

	public enum TransitionTypes
	{
		None
	}
}
