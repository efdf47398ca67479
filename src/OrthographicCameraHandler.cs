/*
 * An orthographic camera handler whose zoom is the camera's orthographicSize, with a minimum from
 * the inspector and a maximum derived from the level size.
 */
using UnityEngine;

public class OrthographicCameraHandler : CameraHandler
{
	[SerializeField]
	[HideInInspector]
	[Tooltip ("Minimum zoom of the camera")]
	private float minimumZoom = 2.0f;

	private float maximumZoom;

	protected override float MinimumZoom
	{
		get { return minimumZoom; }
	}

	protected override float MaximumZoom
	{
		get { return maximumZoom; }
	}

	public override void UpdateSettings (int levelWidth, int levelHeight, Vector3 focusPosition = new Vector3 ())
	{
		// Centres the camera over the level at height 10; for an 11 by 7 level the position is (5,
		// 10, 3) and maximumZoom becomes 5 + 3 - 1 = 7. This must come before the base call, whose
		// UpdateZoom(true) reads MaximumZoom.
		transform.position = new Vector3 ((levelWidth - 1) * 0.5f, 10, (levelHeight - 1) * 0.5f);
		maximumZoom = transform.position.x + transform.position.z - 1.0f;

		base.UpdateSettings (levelWidth, levelHeight, focusPosition);
	}

	protected override void UpdateZoom (bool updateCurrentZoom = false)
	{
		base.UpdateZoom (updateCurrentZoom);

		cameraObject.orthographicSize = currentZoom;
	}
}
