/*
 * A perspective camera handler whose zoom levels come from a serialized drop-down list, handed to
 * the generic base through the cameraZoomLevelsList override.
 */
using System.Collections.Generic;
using UnityEngine;

public class InteriorCameraHandler : PerspectiveCameraHandler<CameraZoomLevel>
{
	[HideInInspector]
	[SerializeField]
	[Tooltip ("Camera zoom levels")]
	private CameraZoomLevelDropDownList cameraZoomLevels = new CameraZoomLevelDropDownList ();

	protected override List<CameraZoomLevel> cameraZoomLevelsList {get { return cameraZoomLevels.List; } }
}
