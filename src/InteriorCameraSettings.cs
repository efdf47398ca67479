using UnityEngine;
using RENVEVIA;
using System;

/// <summary>
/// Interior settings.
/// </summary>
[Serializable]
public class InteriorCameraSettings : RENVEVIAClass
{	
	#region Private Variables
	
	[HideInInspector]
	[SerializeField]
	private Vector3 position = new Vector3(0f, 10f, 0f);
	
	[SerializeField]
	[HideInInspector]
	private Vector3 eulerAngles = new Vector3(90f, 0f, 0f);
	
	[HideInInspector]
	[SerializeField]
	private float fieldOfView = 60f;
	
	#endregion
	
	/// <summary>
	/// Initializes a new instance of the <see cref="InteriorCameraSettings"/> class.
	/// </summary>
	public InteriorCameraSettings()
	{
	}
	
	/// <summary>
	/// Set the properties of the given camera.
	/// </summary>
	/// <param name="camera">Camera.</param>
	public void SetCameraSettings(Camera camera)
	{
		// Position is local to the camera's parent, while rotation is in world space. The defaults
		// put the camera 10 units up, looking straight down.
		camera.transform.localPosition = position;
		camera.transform.eulerAngles = eulerAngles;
		camera.fieldOfView = fieldOfView;
	}
}
