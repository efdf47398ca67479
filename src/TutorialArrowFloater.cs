/*
 * Positions a tutorial arrow over a world point and shows only the child arrow that matches the
 * requested direction. Its scale follows the world map camera's current zoom level.
 */
using UnityEngine;

public class TutorialArrowFloater : FloaterObject {
	private WorldMapCameraHandler worldMapCameraHandler;

	protected override float currentScaleFactor{
		get{
			return this.worldMapCameraHandler.CurrentZoomLevel.TargetFloaterScale(WorldMapView.WorldMapFloaterTypes.TutorialArrowFloater, cameraHandler.CameraObject.WorldToScreenPoint(targetPosition));
		}
	}

	public void Initialize(Vector3 targetWorldPosition, CameraHandler cameraHandler, Camera uiCamera, Vector3 positionOffset = new Vector3(), TutorialFeedback.Directions targetDirection = TutorialFeedback.Directions.Down, float scaleFactor = 2){
		// currentScaleFactor needs a WorldMapCameraHandler; the 'as' cast gives null for any other
		// handler.
		this.worldMapCameraHandler = cameraHandler as WorldMapCameraHandler;
		// Every direction value must have a child at Content/<Direction>. Only the matching child
		// is activated, but all of them are scaled, so the default 2 doubles each arrow.
		foreach(TutorialFeedback.Directions tempDirection in System.Enum.GetValues(typeof(TutorialFeedback.Directions))){
			Transform contentObject = this.transform.FindChild(string.Format("Content/{0}", tempDirection.ToString()));
			contentObject.gameObject.SetActive(targetDirection.Equals(tempDirection));
			contentObject.localScale = Vector3.one * scaleFactor;
		}
		base.Initialize(targetWorldPosition, cameraHandler, uiCamera, null, positionOffset: positionOffset);
	}
}
