/*
 * Drives a perspective camera through an ordered list of zoom levels supplied by a subclass, where
 * the zoom value is the camera's height. UpdateSettings picks the default level, sets yaw and
 * position, and records an anchor point; HandleMovement records the anchor again after each move.
 * On each zoom step, UpdateZoom finds the level the camera is in and measures how far it sits
 * between two adjacent levels. It blends pitch, field of view and bounds between them, calls the
 * UpdateSpecificSettings hook, and shifts the camera so the default ray lands on the anchor again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PerspectiveCameraHandler<T> : CameraHandler where T : CameraZoomLevel
{
    /// <summary>
    /// Must equal the Id of some entry; FindIndex returns -1 otherwise, and CurrentZoomLevel would
    /// then index the list at -1.
    /// </summary>
    [TooltipAttribute("Default zoom level")]
    [HideInInspector, SerializeField]
    private string defaultZoomLevel = "FAR";
    [HideInInspector, SerializeField]
    private float defaultAngle;

    private int currentZoomLevel;
    private Vector3 basePoint = Vector3.zero;

    // Serialized fields
    protected virtual List<T> cameraZoomLevelsList { get { return null; } }

    // Lookup properties
    public T PreviousZoomLevel { get { return cameraZoomLevelsList[currentZoomLevel.IsNeutral() ? currentZoomLevel : currentZoomLevel - 1]; } }
    public T CurrentZoomLevel { get { return cameraZoomLevelsList[currentZoomLevel]; } }
    public T NextZoomLevel { get { return cameraZoomLevelsList[currentZoomLevel < cameraZoomLevelsList.Count - 1 ? currentZoomLevel + 1 : currentZoomLevel]; } }

    // Virtual properties
    protected override float MinimumZoom { get { return cameraZoomLevelsList.Last().MaximumZoom; } }
    protected override float StartZoom { get { return CurrentZoomLevel.MaximumZoom; } }
    /// <summary>
    /// MinimumZoom and MaximumZoom read the last and first entries, so the list must run from
    /// highest MaximumZoom to lowest; FindLastIndex in UpdateZoom relies on the same order.
    /// </summary>
    protected override float MaximumZoom { get { return cameraZoomLevelsList.First().MaximumZoom; } }
    private float MinimumRotation { get { return cameraZoomLevelsList.Last().MaximumRotation; } }
    private float MaximumRotation { get { return cameraZoomLevelsList.First().MaximumRotation; } }

    // Public properties
    public override float RotationPercentage { get { return (transform.eulerAngles.x - MinimumRotation)/(MaximumRotation - MinimumRotation); } }
    public override float FOVPercentage { get { return (cameraObject.fieldOfView - MinimumFOV)/(MaximumFOV - MinimumFOV); } }
    private float MinimumFOV { get { return cameraZoomLevelsList.Last().MaximumFOV; } }
    private float MaximumFOV { get { return cameraZoomLevelsList.First().MaximumFOV; } }

    protected virtual Vector3 BoundsSize(T fromCameraZoomLevel, T toCameraZoomLevel, float currentPercentage, bool zoomIn) { return BoundsSize(); }
    protected virtual Vector3 BoundsCenter(T fromCameraZoomLevel, T toCameraZoomLevel, float currentPercentage, bool zoomIn) { return BoundsCenter(); }
    protected override Vector3 BoundsSize()
    {
        // Goes from 0 at MaximumZoom to 2 at MinimumZoom; halfway between them it is 2*(1-0.5) =
        // 1, so a level height of 10 gives a depth of 11.
        float percentage = 2*(1 - (currentZoom - MinimumZoom)/(MaximumZoom - MinimumZoom));
        return new Vector3(levelWidth + 1, 1, levelHeight + percentage);
    }
    protected override Vector3 BoundsCenter()
    {
        float percentage = 2*(1 - (currentZoom - MinimumZoom)/(MaximumZoom - MinimumZoom));
        // Reads bounds.size.z, so the size must be set first; at MaximumZoom z is 0.5*size.z, at
        // MinimumZoom it is -1 + 0.35*size.z.
        return new Vector3(bounds.center.x, bounds.center.y, percentage*-0.5f + bounds.size.z*(0.35f + 0.15f*((currentZoom - MinimumZoom)/(MaximumZoom - MinimumZoom))));
    }
    
    // Public methods
    public virtual void UpdateSpecificSettings(T fromCameraZoomLevel, T toCameraZoomLevel, float currentPercentage, bool zoomIn) {}
    public override void UpdateSettings(int levelWidth, int levelHeight, Vector3 focusPosition = new Vector3())
    {
        currentZoomLevel = cameraZoomLevelsList.FindIndex(c => c.Id.Equals(defaultZoomLevel));
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, defaultAngle, transform.eulerAngles.z);
        // A zero focusPosition means none was given: the camera is centred on the level width at
        // the level's MaximumZoom height, so width 11 gives x = 5.
        SetPosition(focusPosition.Equals(default(Vector3)) ? new Vector3((levelWidth - 1)*0.5f, CurrentZoomLevel.MaximumZoom, 0f) : focusPosition);
        base.UpdateSettings(levelWidth, levelHeight, focusPosition);
        RegisterBasePoint();
    }
    public override void HandleMovement(Vector3 deltaPosition)
    {
        base.HandleMovement(deltaPosition);
        RegisterBasePoint();
    }
    public override void RegisterBasePoint(Vector3 position = new Vector3())
    {
        if(position.Equals(default(Vector3))) { position = defaultRaycastPosition; }
        basePoint = new Vector3(position.x, position.y, 0).GetPointFromRay(Int32.MinValue);
    }
    protected override void UpdateZoom(bool updateCurrentZoom = false)
    {
        if(updateCurrentZoom)
        {
            SetPosition(new Vector3(transform.position.x, currentZoom, transform.position.z));
            transform.eulerAngles = new Vector3(CurrentZoomLevel.MaximumRotation, transform.eulerAngles.y, transform.eulerAngles.z);
            cameraObject.fieldOfView = CurrentZoomLevel.MaximumFOV;
        }
        else
        {
            // Direction is read before base.UpdateZoom changes currentZoom; a smaller target means
            // moving down, which is zooming in.
            bool zoomIn = targetZoom < currentZoom;
            float previousZoom = currentZoom;
            base.UpdateZoom(updateCurrentZoom);
            float deltaZoom = Mathf.Abs(currentZoom - previousZoom);
            if(!deltaZoom.IsPositive()) { return; }
            currentZoomLevel = cameraZoomLevelsList.FindLastIndex(l => currentZoom <= l.MaximumZoom);
            // Away from the list ends, zooming in blends from Current to Next and zooming out from
            // Next to Current; when Next equals Current, zooming in uses Previous to Current, and
            // when Previous equals Current, zooming out uses Current to Next.
            T fromCameraZoomLevel = zoomIn ? NextZoomLevel.Equals(CurrentZoomLevel) ? PreviousZoomLevel : CurrentZoomLevel : PreviousZoomLevel.Equals(CurrentZoomLevel) ? CurrentZoomLevel : NextZoomLevel;
            T toCameraZoomLevel = zoomIn ? NextZoomLevel.Equals(CurrentZoomLevel) ? CurrentZoomLevel : NextZoomLevel : PreviousZoomLevel.Equals(CurrentZoomLevel) ? NextZoomLevel : CurrentZoomLevel;
            // Share of the way back toward the from level: 1 at its MaximumZoom, 0 at the to
            // level's. With levels at 20 and 10 and the camera at 15, this gives 0.5 in either
            // direction.
            float percentage = (currentZoom - toCameraZoomLevel.MaximumZoom)/(fromCameraZoomLevel.MaximumZoom - toCameraZoomLevel.MaximumZoom);
            UpdateSpecificSettings(fromCameraZoomLevel, toCameraZoomLevel, percentage, zoomIn);
            float currentAngle = 0, currentFOV = 0;
            if(NextZoomLevel.Equals(cameraZoomLevelsList.Last()))
            {
                // Mathf.Lerp gives from at t=0 and to at t=1, so both curves keep those endpoints;
                // at percentage 0.5, zooming in uses t = 1 - sin(π/4) ≈ 0.29 and zooming out uses
                // t = cos(π/4) ≈ 0.71.
                currentAngle = Mathf.Lerp(fromCameraZoomLevel.MaximumRotation, toCameraZoomLevel.MaximumRotation, zoomIn ? 1 - Mathf.Sin(percentage*Mathf.PI/2) : Mathf.Cos(percentage*Mathf.PI/2));
                currentFOV = Mathf.Lerp(fromCameraZoomLevel.MaximumFOV, toCameraZoomLevel.MaximumFOV, zoomIn ? 1 - Mathf.Sin(percentage*Mathf.PI/2) : Mathf.Cos(percentage*Mathf.PI/2));
            }
             else
            {
                currentAngle = toCameraZoomLevel.MaximumRotation + (fromCameraZoomLevel.MaximumRotation - toCameraZoomLevel.MaximumRotation)*percentage;
                currentFOV = toCameraZoomLevel.MaximumFOV - (toCameraZoomLevel.MaximumFOV - fromCameraZoomLevel.MaximumFOV)*percentage;
            }
            transform.eulerAngles = new Vector3(currentAngle, transform.eulerAngles.y, transform.eulerAngles.z);
            cameraObject.fieldOfView = currentFOV;
            bounds.size = BoundsSize(fromCameraZoomLevel, toCameraZoomLevel, percentage, zoomIn);
            bounds.center = BoundsCenter(fromCameraZoomLevel, toCameraZoomLevel, percentage, zoomIn);
            transform.position = new Vector3(basePoint.x, currentZoom, basePoint.z);
            Vector3 raycastPoint = new Vector3(defaultRaycastPosition.x, defaultRaycastPosition.y, 0).GetPointFromRay(Int32.MinValue);
            // Moves the camera by the ray's drift away from the anchor: with base.x 5 and ray.x 7,
            // x becomes 3, so the ray lands back on basePoint before HandleBounds limits the
            // result.
            Vector3 newPosition = HandleBounds(new Vector3(basePoint.x - (raycastPoint.x - basePoint.x), currentZoom, basePoint.z - (raycastPoint.z - basePoint.z)), false);
            newPosition.y = currentZoom;
            SetPosition(newPosition);
        }
    }
}
