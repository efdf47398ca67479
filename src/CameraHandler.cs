/*
 * Drives a top-down game camera over a rectangular level. UpdateSettings stores the level size,
 * resets zoom to StartZoom and fits the movement bounds; after that, HandleMovement pans the
 * camera inside those bounds. Zoom is kept as a target that HandleZooming(axis) and the mouse
 * wheel move, and the per-frame Update brings currentZoom toward it through the virtual
 * UpdateZoom, which subclasses extend to apply the value to the camera. Both panning and zoom
 * changes call the single subscribed action. The minimum, start and maximum zoom and the bounds
 * shape are virtual so that derived handlers can change them.
 */
using UnityEngine;

public class CameraHandler : RENVEVIAMonoBehaviour
{
	[Tooltip ("Scroll speed of the camera zooming"), HideInInspector, SerializeField]
	protected float scrollSpeed = 2.5f;

	[SerializeField]
	[HideInInspector]
	protected float pinchZoomFactor = 0.55f;

	protected float currentZoom;
	protected float targetZoom;

	protected Bounds bounds = new Bounds ();
	protected Camera cameraObject;
	protected Vector2 defaultRaycastPosition;

	public float PinchZoomFactor
	{
		get { return pinchZoomFactor; }
	}

	protected virtual float MinimumZoom
	{
		get { return 1.0f; }
	}

	protected virtual float StartZoom
	{
		get { return 15.0f; }
	}

	protected virtual float MaximumZoom
	{
		get { return 15.0f; }
	}

	private bool handleLerp;
	private System.Action action;

	public float ZoomPercentage
	{
		// Maps currentZoom onto 0..1 between the zoom limits; with the base limits 1 and 15, a
		// zoom of 8 gives (8 - 1) / 14 = 0.5.
		get { return (currentZoom - MinimumZoom) / (MaximumZoom - MinimumZoom); }
	}

	public virtual float RotationPercentage
	{
		get { return 0.0f; }
	}

	public virtual float FOVPercentage
	{
		get { return 0.0f; }
	}

	public float AveragePercentage
	{
		// In the base class, rotation and FOV are both 0, so a ZoomPercentage of 0.5 averages to
		// about 0.167.
		get { return (ZoomPercentage + RotationPercentage + FOVPercentage) / 3.0f; }
	}

	public UnityEngine.Camera CameraObject
	{
		get { return cameraObject; }
	}

	protected int levelWidth;
	protected int levelHeight;

	protected virtual Vector3 BoundsSize ()
	{
		return new Vector3 (levelWidth + 1, 1, levelHeight);
	}

	protected virtual Vector3 BoundsCenter ()
	{
		return new Vector3 (bounds.size.x * 0.5f - 1.0f, 1.0f, bounds.size.z * 0.5f);
	}

	private bool positionChanged;

	public bool PositionChanged
	{
		get
		{
			// The flag set by SetPosition is returned once and then reset, so a second read
			// returns false until the camera moves again.
			bool positionChanged = this.positionChanged;
			this.positionChanged = false;

			return positionChanged;
		}
	}

	public override void Initialize ()
	{
		base.Initialize ();

		cameraObject = gameObject.GetComponent<Camera> ();
	}

	public virtual void RegisterBasePoint (Vector3 position = new Vector3 ()) {}

	public void Subscribe (System.Action action)
	{
		this.action = action;
	}

	public void Unsubscribe ()
	{
		action = null;
	}

	public virtual void SetTargetPoint (Vector2 touchPoint) {}

	public virtual void UpdateSettings (int levelWidth, int levelHeight, Vector3 focusPosition = new Vector3 ())
	{
		this.levelWidth = levelWidth;
		this.levelHeight = levelHeight;

		currentZoom = targetZoom = StartZoom;

		// Size must be assigned before center because the center is derived from bounds.size. For
		// a 10 by 6 level the size is (11, 1, 6) and the center is (4.5, 1, 3), covering x from -1
		// to 10 and z from 0 to 6. The virtual calls below then let a subclass replace both.
		bounds.size = new Vector3 (levelWidth + 1, 1.0f, levelHeight);
		bounds.center = new Vector3 (bounds.size.x * 0.5f - 1.0f, 1.0f, bounds.size.z * 0.5f);

		bounds.size = BoundsSize ();
		bounds.center = BoundsCenter ();

		// Snaps currentZoom and targetZoom to the same value without lerping, so a new level
		// starts at its start zoom at once.
		UpdateZoom (true);

		defaultRaycastPosition = new Vector2 (Screen.width * 0.5f, Screen.height * 0.5f);
	}

	public virtual void UpdateSpecificSettings () {}

	private void Update ()
	{
		// Wheel and zoom updates are skipped whenever the UI manager reports that the game view is
		// not being handled.
		if (!UIManager.Instance.HandleGameView)
			return;

		HandleScrollWheel ();
		HandleZooming ();
	}

	public virtual void HandleMovement (Vector3 deltaPosition)
	{
		// The delta is subtracted, so the camera moves opposite to the drag. The result is pulled
		// onto the nearest point of bounds before the original height is restored.
		deltaPosition.y = 0.0f;

		Vector3 newPosition = HandleBounds (transform.position - deltaPosition);
		newPosition.y = transform.position.y;

		SetPosition (newPosition);

		if (action.Exists ())
			action ();
	}

	public void SetPosition (Vector3 targetPosition)
	{
		if (!transform.position.Equals (targetPosition))
		{
			transform.position = targetPosition;
			positionChanged = true;
		}
	}

	protected Vector3 HandleBounds (Vector3 position, bool ignoreClosestPoint = false)
	{
		return ignoreClosestPoint ? position : bounds.ClosestPoint (position);
	}

	public void HandleZooming (float axis, bool handleLerp = false)
	{
		// Only the target changes here. currentZoom follows over later frames, lerped when
		// handleLerp is set (as for the scroll wheel) or jumping on the next update otherwise.
		targetZoom = (targetZoom + axis).Min (MinimumZoom).Max (MaximumZoom);

		this.handleLerp = handleLerp;
	}

	public void HandleScrollWheel ()
	{
		float axis = -Input.GetAxis ("Mouse ScrollWheel") * scrollSpeed;

		if (!axis.IsNeutral ())
			HandleZooming (axis, true);
	}

	private void HandleZooming ()
	{
		// Runs each frame from Update and notifies the subscriber on every frame in which the zoom
		// is still moving.
		if (currentZoom != targetZoom)
		{
			UpdateZoom ();

			if (action.Exists ())
				action ();
		}
	}

	protected virtual void UpdateZoom (bool updateCurrentZoom = false)
	{
		if (updateCurrentZoom)
		{
			currentZoom = targetZoom = currentZoom.Min (MinimumZoom).Max (MaximumZoom);
			return;
		}

		// With lerp, each frame covers deltaTime * 8 of the remaining gap: current 10, target 5
		// and deltaTime 0.016 give 10 - 5 * 0.128 = 9.36. It snaps to the target once within
		// 0.00025, so the inequality above eventually ends.
		if (!targetZoom.Equals (currentZoom))
			currentZoom = handleLerp ? Mathf.Abs (targetZoom - currentZoom) < 0.00025f ? targetZoom : Mathf.Lerp (currentZoom, targetZoom, Time.deltaTime * 8.0f) : targetZoom;
	}

	public void RotateCamera (float rotateValue)
	{
		float rotateAngle = transform.eulerAngles.y + rotateValue;

		// A single wrap keeps the yaw in 0..360 for one step, so 350 + 20 = 370 becomes 10. The
		// pitch stays fixed at 90, keeping the camera looking straight down.
		if (rotateAngle >= 360.0f)
			rotateAngle -= 360.0f;
		else if (rotateAngle < 0.0f)
			rotateAngle += 360.0f;

		transform.eulerAngles = new Vector3 (90.0f, rotateAngle, 0.0f);
	}

	public virtual void Reset ()
	{
		transform.eulerAngles = new Vector3 (90.0f, 0.0f, 0.0f);
	}
}
