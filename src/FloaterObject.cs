/*
 * Keeps a UI element over a point in the 3D world. The target is either a Transform, followed as
 * it moves, or a fixed position, plus an offset. Initialize stores the cameras, click action and
 * target, then disables the object. Enable starts a per-frame coroutine that projects the target
 * through the world camera into viewport space and back out through the UI camera. The Content
 * child is shown only while the target is in view. Subclasses hook in through StartUpdateHandler,
 * UpdateVisuals, UpdateData and the virtual offset, scale and enabled properties.
 */
using System;
using System.Collections;
using UnityEngine;

public class FloaterObject : UIObject
{
	public enum TargetTypes
	{
		Transform,
		Position
	}

	protected GameObject contentObject;

	protected CameraHandler cameraHandler;

	private Camera uiCamera;

	private Action onClick;

	private Vector3 positionOffset;

	private FloaterObject.TargetTypes targetType;

	private Transform targetTransform;

	private Vector3 targetWorldPosition;

	private Coroutine updateHandler;

	/// <summary>
	/// Written by IsVisible and read by the update loop, so one projection serves both the
	/// visibility test and the placement.
	/// </summary>
	private Vector3 viewportPosition;

	private bool forceUpdate;

	public bool ForceUpdate
	{
		set
		{
			this.forceUpdate = value;
		}
	}

	protected virtual Vector3 currentPositionOffset
	{
		get
		{
			return this.positionOffset;
		}
	}

	protected virtual float currentScaleFactor
	{
		get
		{
			return 1f;
		}
	}

	protected Vector3 targetPosition
	{
		get
		{
			FloaterObject.TargetTypes targetTypes = this.targetType;
			if (targetTypes == FloaterObject.TargetTypes.Transform)
			{
				return this.targetTransform.position + this.currentPositionOffset;
			}
			// Any target type besides Transform and Position yields Vector3.zero.
			if (targetTypes != FloaterObject.TargetTypes.Position)
			{
				return Vector3.zero;
			}
			return this.targetWorldPosition + this.currentPositionOffset;
		}
	}

	public virtual bool IsEnabled
	{
		get
		{
			return true;
		}
	}

	public virtual bool IsVisible
	{
		get
		{
			this.viewportPosition = this.cameraHandler.CameraObject.WorldToViewportPoint(this.targetPosition);
			// The target counts as visible up to 20% beyond each edge, e.g. viewport x 1.1 passes
			// and 1.3 fails; a z below zero means it is behind the camera.
			return this.viewportPosition.x >= -0.2f && this.viewportPosition.x <= 1.2f && this.viewportPosition.y >= -0.2f && this.viewportPosition.y <= 1.2f && this.viewportPosition.z >= 0f;
		}
	}

	public virtual void Initialize(Transform targetTransform, CameraHandler cameraHandler, Camera uiCamera, Action onClick, Vector3 positionOffset = default(Vector3))
	{
		this.targetTransform = targetTransform;
		this.targetType = FloaterObject.TargetTypes.Transform;
		this.Initialize(cameraHandler, uiCamera, onClick, positionOffset);
	}

	public virtual void Initialize(Vector3 targetWorldPosition, CameraHandler cameraHandler, Camera uiCamera, Action onClick, Vector3 positionOffset = default(Vector3))
	{
		this.targetWorldPosition = targetWorldPosition;
		this.targetType = FloaterObject.TargetTypes.Position;
		this.Initialize(cameraHandler, uiCamera, onClick, positionOffset);
	}

	private void Initialize(CameraHandler cameraHandler, Camera uiCamera, Action onClick, Vector3 positionOffset = default(Vector3))
	{
		this.cameraHandler = cameraHandler;
		this.uiCamera = uiCamera;
		this.onClick = onClick;
		this.positionOffset = positionOffset;
		// Requires a child named Content; that child is switched on and off while the root object
		// stays enabled.
		this.contentObject = base.transform.FindChild("Content").gameObject;
		// Because of this call, the update coroutine starts only once Enable is called.
		this.Disable();
	}

	public override void Enable()
	{
		base.Enable();
		// StartCoroutine needs an active object, so an object that is inactive in the hierarchy
		// gets no update loop.
		if (base.gameObject.activeInHierarchy)
		{
			this.updateHandler = base.StartCoroutine(this.UpdateHandler());
		}
	}

	public override void Disable()
	{
		if (this.updateHandler.Exists())
		{
			// The coroutine is stopped before base.Disable deactivates the object.
			base.StopCoroutine(this.updateHandler);
			this.updateHandler = null;
		}
		base.Disable();
	}

	private IEnumerator UpdateHandler()
	{
		Vector3 uiPosition = Vector3.zero;
		Vector3 previousTargetPosition = Vector3.zero;
		Vector3 previousCameraPosition = Vector3.zero;
		float targetScaleFactor = 1f;
		float previousScaleFactor = targetScaleFactor;
		bool isEnabled = this.IsEnabled;
		this.StartUpdateHandler();
		this.UpdateVisuals(true);
		// Forces the first loop pass to place the element even if nothing has moved.
		this.forceUpdate = true;
		while (true)
		{
			previousScaleFactor = targetScaleFactor;
			targetScaleFactor = this.currentScaleFactor.Min(0f);
			// Placement is redone only when forced, or when the enabled flag, camera position,
			// target position or scale has changed since the last pass.
			if (this.forceUpdate || !isEnabled.Equals(this.IsEnabled) || !previousCameraPosition.Equals(this.cameraHandler.transform.position) || !previousTargetPosition.Equals(this.targetPosition) || !targetScaleFactor.Equals(previousScaleFactor))
			{
				this.forceUpdate = false;
				previousTargetPosition = this.targetPosition;
				previousCameraPosition = this.cameraHandler.transform.position;
				isEnabled = this.IsEnabled;
				// IsVisible must run before viewportPosition is used below, because IsVisible is
				// the call that refreshes it.
				if (isEnabled && this.IsVisible && targetScaleFactor.IsPositive())
				{
					uiPosition = this.uiCamera.ViewportToWorldPoint(this.viewportPosition);
					// z is zeroed so the element sits on the UI plane.
					uiPosition.z = 0f;
					base.transform.position = uiPosition;
					base.transform.localScale = Vector3.one * targetScaleFactor;
					if (!this.contentObject.activeSelf)
					{
						this.contentObject.SetActive(true);
					}
				}
				else if (this.contentObject.activeSelf)
				{
					this.contentObject.SetActive(false);
				}
			}
			if (this.contentObject.activeSelf)
			{
				this.UpdateVisuals(false);
			}
			this.UpdateData();
			// Waits one frame per pass.
			yield return 0;
		}
	}

	protected virtual void StartUpdateHandler()
	{
	}

	protected virtual void UpdateVisuals(bool forceUpdate = false)
	{
	}

	protected virtual void UpdateData()
	{
	}

	public virtual void HandleClick()
	{
		if (this.onClick.Exists())
		{
			this.onClick.Invoke();
		}
	}
}
