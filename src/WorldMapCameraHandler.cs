/*
 * Specializes the perspective camera for the world map. Its zoom levels carry their own bounds,
 * which are blended linearly across each zoom step, and the current level receives per-step
 * settings through UpdateSpecificSettings. It also maps each floater type to its availability
 * settings and reports whether a floater is visible at the camera's current local height.
 * Serializable dropdown list types for these settings are declared alongside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WorldMapCameraHandler : PerspectiveCameraHandler<WorldMapCameraZoomLevel>
{
    // Fields
    [TooltipAttribute("Camera zoom levels")]
    [HideInInspector, SerializeField]
    private WorldMapCameraZoomLevelDropDownList cameraZoomLevels = new WorldMapCameraZoomLevelDropDownList();
    [HideInInspector, SerializeField]
    private WorldMapFloaterAvailabilitySettingsDropDownList worldMapFloaterAvailabilitySettings = new WorldMapFloaterAvailabilitySettingsDropDownList();
    [NonSerialized]
    private Dictionary<WorldMapView.WorldMapFloaterTypes, WorldMapFloaterAvailabilitySettings> floaterAvailabilitySettings = new Dictionary<WorldMapView.WorldMapFloaterTypes, WorldMapFloaterAvailabilitySettings>();

    // Serialized fields
    protected override List<WorldMapCameraZoomLevel> cameraZoomLevelsList { get { return cameraZoomLevels.List; } }

    // Lookup properties
    public Dictionary<WorldMapView.WorldMapFloaterTypes, WorldMapFloaterAvailabilitySettings> FloaterAvailabilitySettings
    {
        get
        {
            // Built on first use from the serialized list; Dictionary.Add throws on a duplicate
            // FloaterType, and the map is filled again only while it is empty.
            if(floaterAvailabilitySettings.IsNullOrEmpty())
            {
                worldMapFloaterAvailabilitySettings.List.HandleAction(s => { floaterAvailabilitySettings.Add(s.FloaterType, s); });
            }
            return floaterAvailabilitySettings;
        }
    }

    // Virtual properties
    protected override Vector3 BoundsSize() { return CurrentZoomLevel.BoundsSize; }
    protected override Vector3 BoundsCenter() { return CurrentZoomLevel.BoundsCenter; }
    /// <summary>
    /// Linear blend matching the base percentage: 1 gives the from level's bounds and 0 gives the
    /// to level's; sizes 10 (from) and 20 (to) at 0.5 give 15.
    /// </summary>
    protected override Vector3 BoundsSize(WorldMapCameraZoomLevel fromCameraZoomLevel, WorldMapCameraZoomLevel toCameraZoomLevel, float currentPercentage, bool zoomIn) { return toCameraZoomLevel.BoundsSize + (fromCameraZoomLevel.BoundsSize - toCameraZoomLevel.BoundsSize)*currentPercentage; }
    protected override Vector3 BoundsCenter(WorldMapCameraZoomLevel fromCameraZoomLevel, WorldMapCameraZoomLevel toCameraZoomLevel, float currentPercentage, bool zoomIn) { return toCameraZoomLevel.BoundsCenter + (fromCameraZoomLevel.BoundsCenter - toCameraZoomLevel.BoundsCenter)*currentPercentage; }
    
    // Public methods
    public bool IsVisible(WorldMapView.WorldMapFloaterTypes floaterType) { return FloaterAvailabilitySettings[floaterType].IsVisible(transform.localPosition.y); }
    /// <summary>
    /// Exact float comparison: the level's settings refresh only when the local height equals its
    /// MaximumZoom exactly.
    /// </summary>
    public override void UpdateSpecificSettings() { if(CurrentZoomLevel.MaximumZoom.Equals(transform.localPosition.y)) { CurrentZoomLevel.UpdateSettings(); } }
    public override void UpdateSpecificSettings(WorldMapCameraZoomLevel fromCameraZoomLevel, WorldMapCameraZoomLevel toCameraZoomLevel, float currentPercentage, bool zoomIn)
    {
        // The final flag tells the level whether this step is in the eased range, using the same
        // NextZoomLevel test that the base applies to pitch and FOV.
        CurrentZoomLevel.UpdateSettings(fromCameraZoomLevel, toCameraZoomLevel, currentPercentage, zoomIn, NextZoomLevel.Equals(cameraZoomLevelsList.Last()));
    }
}

[Serializable]
public class CameraZoomLevelDropDownList : RENVEVIASelectionDropDownList<CameraZoomLevel>
{
    /// <summary>
    /// The zoom-level lists pass false to the base constructor, while the floater lists pass true.
    /// </summary>
    public CameraZoomLevelDropDownList() : base(false) {}
}
[Serializable]
public class WorldMapCameraZoomLevelDropDownList : RENVEVIASelectionDropDownList<WorldMapCameraZoomLevel>
{
    public WorldMapCameraZoomLevelDropDownList() : base(false) {}
}
[Serializable]
public class WorldMapFloaterAvailabilitySettingsDropDownList : RENVEVIASelectionDropDownList<WorldMapFloaterAvailabilitySettings>
{
    public WorldMapFloaterAvailabilitySettingsDropDownList() : base(true) {}
}
[Serializable]
public class WorldMapFloaterSettingsDropDownList : RENVEVIASelectionDropDownList<WorldMapFloaterSettings>
{
    public WorldMapFloaterSettingsDropDownList() : base(true) {}
}
