/*
 * Serializable data record for one camera zoom level: an id plus maximum zoom, rotation and FOV
 * values, set through the serialized fields and exposed read-only, with FOV held as an integer.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraZoomLevel : RENVEVIAClass
{
	[HideInInspector]
	[Tooltip ("Camera zoom level identifier"), SerializeField]
	private string id;

	[HideInInspector]
	[Tooltip ("Maximum zoom of the camera zoom level"), SerializeField]
	private float maximumZoom;

	[HideInInspector]
	[Tooltip ("Maximum rotation of the camera zoom level"), SerializeField]
	private float maximumRotation;

	[HideInInspector]
	[Tooltip ("Maximum FOV of the camera zoom level"), SerializeField]
	private int maximumFOV;

	public string Id
	{
		get { return id; }
	}

	public float MaximumZoom
	{
		get { return maximumZoom; }
	}

	public float MaximumRotation
	{
		get { return maximumRotation; }
	}

	public int MaximumFOV
	{
		get { return maximumFOV; }
	}
}
