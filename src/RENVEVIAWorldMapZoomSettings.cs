/*
 * Holds per-zoom-level world map data and the scaling of map floaters. WorldMapCameraZoomLevel
 * adds bounds and a list of WorldMapFloaterSettings keyed by floater type, indexed lazily into a
 * dictionary. Its UpdateSettings overloads take ray distances at the top and bottom centre of the
 * screen and push into every floater setting either this level's scales or a blend between two
 * levels. TargetFloaterScale then reads those values to scale a floater by where it sits on
 * screen. WorldMapFloaterAvailabilitySettings separately decides whether a floater type is visible
 * at a given height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WorldMapCameraZoomLevel : CameraZoomLevel
{
	[HideInInspector]
	[SerializeField]
	private Vector3 boundsCenter;

	[HideInInspector]
	[SerializeField]
	private Vector3 boundsSize;

	/// <summary>
	/// Set only by UpdateSettings, so TargetFloaterScale uses the distances from the last call
	/// rather than the current camera.
	/// </summary>
	private float topDistance;
	private float bottomDistance;

	[HideInInspector]
	[SerializeField]
	private WorldMapFloaterSettingsDropDownList worldMapFloaterSettings = new WorldMapFloaterSettingsDropDownList ();

	/// <summary>
	/// Not serialized, so it is rebuilt from worldMapFloaterSettings on first access.
	/// </summary>
	[NonSerialized]
	private Dictionary<WorldMapView.WorldMapFloaterTypes, WorldMapFloaterSettings> floaterSettings = new Dictionary<WorldMapView.WorldMapFloaterTypes, WorldMapFloaterSettings> ();

	public Vector3 BoundsCenter
	{
		get { return boundsCenter; }
	}

	public Vector3 BoundsSize
	{
		get { return boundsSize; }
	}

	public Dictionary<WorldMapView.WorldMapFloaterTypes, WorldMapFloaterSettings> FloaterSettings
	{
		get
		{
			// Filled from the list when it is empty. Two entries with the same floater type make
			// Dictionary.Add throw, and a type missing from the list makes the indexers below
			// throw KeyNotFoundException.
			if (floaterSettings.IsNullOrEmpty ())
				worldMapFloaterSettings.List.HandleAction (s => { floaterSettings.Add (s.FloaterType, s); });
			
			return floaterSettings;
		}
	}

	public float MinimumFloaterScale (WorldMapView.WorldMapFloaterTypes floaterType)
	{
		return FloaterSettings [floaterType].MinimumFloaterScale;
	}

	public float MaximumFloaterScale (WorldMapView.WorldMapFloaterTypes floaterType)
	{
		return FloaterSettings [floaterType].MaximumFloaterScale;
	}

	public float TargetFloaterScale (WorldMapView.WorldMapFloaterTypes floaterType, Vector3 screenPosition)
	{
		return FloaterSettings [floaterType].TargetFloaterScale (topDistance, bottomDistance, screenPosition);
	}

	public void UpdateSettings ()
	{
		// The top-centre and bottom-centre screen points give the distance range that
		// TargetFloaterScale maps positions onto.
		topDistance = RENVEVIATools.GetDistanceFromRay (new Vector3 (Screen.width * 0.5f, Screen.height, 0.0f));
		bottomDistance = RENVEVIATools.GetDistanceFromRay (new Vector3 (Screen.width * 0.5f, 0.0f, 0.0f));
		// Each floater setting reads its scales back from this level's own dictionary, so its
		// targets become the configured minimum and maximum.
		worldMapFloaterSettings.List.HandleAction (s => { s.UpdateSettings (this); });
	}

	public void UpdateSettings (WorldMapCameraZoomLevel fromCameraZoomLevel, WorldMapCameraZoomLevel toCameraZoomLevel, float currentPercentage, bool zoomIn, bool lastCameraZoomLevel)
	{
		topDistance = RENVEVIATools.GetDistanceFromRay (new Vector3 (Screen.width * 0.5f, Screen.height, 0.0f));
		bottomDistance = RENVEVIATools.GetDistanceFromRay (new Vector3 (Screen.width * 0.5f, 0.0f, 0.0f));
		// Used while moving between two levels; currentPercentage runs from the to level at 0 to
		// the from level at 1, as traced in WorldMapFloaterSettings.
		worldMapFloaterSettings.List.HandleAction (s => { s.UpdateSettings (fromCameraZoomLevel, toCameraZoomLevel, currentPercentage, zoomIn, lastCameraZoomLevel); });
	}
}

[Serializable]
public class WorldMapFloaterAvailabilitySettings : RENVEVIAClass
{
	[SerializeField]
	[HideInInspector]
	private WorldMapView.WorldMapFloaterTypes floaterType;

	[SerializeField]
	[HideInInspector]
	private AvailabilityTypes availabilityType;

	[SerializeField]
	[HideInInspector]
	private float minimumHeight = 1.0f;

	[HideInInspector]
	[SerializeField]
	private float maximumHeight = 1.0f;

	public enum AvailabilityTypes
	{
		IsEqualOrHigher,
		IsEqualOrLower,
		IsBetween,
	}

	public WorldMapView.WorldMapFloaterTypes FloaterType
	{
		get { return floaterType; }
	}

	/// <summary>
	/// Heights are compared inclusively: with IsBetween, minimum 2 and maximum 5, a height of 5 is
	/// visible and 5.1 is not. IsEqualOrHigher ignores maximumHeight, and IsEqualOrLower ignores
	/// minimumHeight.
	/// </summary>
	public bool IsVisible (float currentHeight)
	{
		switch (availabilityType)
		{
		case AvailabilityTypes.IsEqualOrHigher:
			return currentHeight >= minimumHeight;
		case AvailabilityTypes.IsEqualOrLower:
			return currentHeight <= maximumHeight;
		case AvailabilityTypes.IsBetween:
			return currentHeight >= minimumHeight && currentHeight <= maximumHeight;
		default:
			return false;
		}
	}
}

[Serializable]
public class WorldMapFloaterSettings : RENVEVIAClass
{
	[HideInInspector]
	[SerializeField]
	private WorldMapView.WorldMapFloaterTypes floaterType;

	[HideInInspector]
	[SerializeField]
	private float minimumFloaterScale = 1.0f;

	[HideInInspector]
	[SerializeField]
	private float maximumFloaterScale = 1.0f;

	/// <summary>
	/// Working targets set by the UpdateSettings overloads and read by TargetFloaterScale. They
	/// start at 1, so a floater is unscaled before any update.
	/// </summary>
	private float targetMinimumFloaterScale = 1.0f;
	private float targetMaximumFloaterScale = 1.0f;

	public WorldMapView.WorldMapFloaterTypes FloaterType
	{
		get { return floaterType; }
	}

	public float MinimumFloaterScale
	{
		get { return minimumFloaterScale; }
	}

	public float MaximumFloaterScale
	{
		get { return maximumFloaterScale; }
	}

	public void UpdateSettings (WorldMapCameraZoomLevel cameraZoomLevel)
	{
		targetMinimumFloaterScale = cameraZoomLevel.MinimumFloaterScale (floaterType);
		targetMaximumFloaterScale = cameraZoomLevel.MaximumFloaterScale (floaterType);
	}

	public void UpdateSettings (WorldMapCameraZoomLevel fromCameraZoomLevel, WorldMapCameraZoomLevel toCameraZoomLevel, float currentPercentage, bool zoomIn, bool lastCameraZoomLevel)
	{
		float fromMinimumFloaterScale = fromCameraZoomLevel.MinimumFloaterScale (floaterType);
		float fromMaximumFloaterScale = fromCameraZoomLevel.MaximumFloaterScale (floaterType);
		float toMinimumFloaterScale = toCameraZoomLevel.MinimumFloaterScale (floaterType);
		float toMaximumFloaterScale = toCameraZoomLevel.MaximumFloaterScale (floaterType);

		// Both branches give the to scale at percentage 0 and the from scale at 1. The last-level
		// branch eases the curve: at 0.5, zoom in uses 1 - sin(π/4) ≈ 0.293 and zoom out uses
		// cos(π/4) ≈ 0.707 as the lerp factor. The other branch is linear, so from 2, to 1 and
		// percentage 0.25 give 1 + 1 * 0.25 = 1.25.
		if (lastCameraZoomLevel)
		{
			targetMinimumFloaterScale = Mathf.Lerp (fromMinimumFloaterScale, toMinimumFloaterScale, zoomIn ? 1.0f - Mathf.Sin (currentPercentage * Mathf.PI * 0.5f) : Mathf.Cos (currentPercentage * Mathf.PI * 0.5f));
			targetMaximumFloaterScale = Mathf.Lerp (fromMaximumFloaterScale, toMaximumFloaterScale, zoomIn ? 1.0f - Mathf.Sin (currentPercentage * Mathf.PI * 0.5f) : Mathf.Cos (currentPercentage * Mathf.PI * 0.5f));
		}
		else
		{
			targetMinimumFloaterScale = toMinimumFloaterScale + (fromMinimumFloaterScale - toMinimumFloaterScale) * currentPercentage;
			targetMaximumFloaterScale = toMaximumFloaterScale + (fromMaximumFloaterScale - toMaximumFloaterScale) * currentPercentage;
		}
	}

	public float TargetFloaterScale (float topDistance, float bottomDistance, Vector3 screenPosition)
	{
		// Equal targets return at once, skipping the ray cast and the distance range.
		if (targetMinimumFloaterScale.Equals (targetMaximumFloaterScale))
			return targetMaximumFloaterScale;

		float currentDistance = RENVEVIATools.GetDistanceFromRay (screenPosition);
		// Positions at the bottom distance get the maximum scale and those at the top get the
		// minimum. Bottom 10, top 30 and current 15 give 0.25, so with scales 0.5 and 1.5 the
		// result is 1.5 - 1 * 0.25 = 1.25. Mathf.Lerp clamps the factor to 0..1, so points beyond
		// the range keep the end scales.
		float percentage = (currentDistance - bottomDistance) / (topDistance - bottomDistance);

		return Mathf.Lerp (targetMaximumFloaterScale, targetMinimumFloaterScale, percentage);
	}
}
