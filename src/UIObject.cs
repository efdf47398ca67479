/*
 * Base for UI elements, with two nested chains of visibility calls. Enable initializes on first
 * use and calls Show, which calls Unlock and activates the GameObject. Disable calls Hide, which
 * deactivates the object and calls Lock. Lock and Unlock only toggle the component's enabled flag,
 * so callers can choose how deep a change goes.
 */
using System;
using UnityEngine;

public class UIObject : RENVEVIAMonoBehaviour
{
	public enum InitializeTypes
	{
		OnStart,
		OnInitialize,
		OnRequest
	}

	public enum ObjectTypes
	{
		UIObject,
		Menu,
		Popup,
		Transition,
		GameView,
		Message,
		NotificationMessage
	}

	[Tooltip("Initialization type of the object")]
	[SerializeField]
	[HideInInspector]
	private UIObject.InitializeTypes initializeType = UIObject.InitializeTypes.OnRequest;

	[SerializeField]
	[Tooltip("Use the base object")]
	[HideInInspector]
	private bool useBaseObject = true;

	public UIObject.InitializeTypes InitializeType
	{
		get
		{
			return this.initializeType;
		}
	}

	public bool UseBaseObject
	{
		get
		{
			return this.useBaseObject;
		}
	}

	public virtual UIObject.ObjectTypes ObjectType
	{
		get
		{
			return UIObject.ObjectTypes.UIObject;
		}
	}

	public virtual bool ActiveForTutorial
	{
		get
		{
			return base.gameObject.activeSelf;
		}
	}

	public virtual T InstantiateUIObject<T>(T prefabObject, Transform parentTransform, string name, Action<T> initializeAction = null, bool updateLayer = false) where T : UIObject
	{
		// The optional action runs on the new instance before it is returned.
		T uiObject = prefabObject.InstantiateObject(parentTransform, default(Vector3), 0f, 1f, name, updateLayer);
		if (initializeAction.Exists())
		{
			initializeAction.Invoke(uiObject);
		}
		return uiObject;
	}

	public virtual void Enable()
	{
		// Initialize runs only while the inherited initialized flag is false.
		if (!this.initialized)
		{
			this.Initialize();
		}
		this.Show();
	}

	public virtual void Show()
	{
		this.Unlock();
		// SetActive is called only when the active state actually changes; Hide does the same in
		// reverse.
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
	}

	public virtual void Unlock()
	{
		base.enabled = true;
	}

	public virtual void Disable()
	{
		this.Hide();
	}

	public virtual void Hide()
	{
		if (base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(false);
		}
		this.Lock();
	}

	public virtual void Lock()
	{
		base.enabled = false;
	}
}
