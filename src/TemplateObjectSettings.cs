using System;
using UnityEngine;

/// <summary>
/// Position and angle of an object placed by a template.
/// </summary>
[Serializable]
public class TemplateObjectSettings : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Position of the object")]
	private Vector3 position = Vector3.zero;
	[SerializeField, HideInInspector, Tooltip("Angle (in degrees, around the y axis) of the object")]
	private float angle = 0f;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the position of the object.
	/// </summary>
	public Vector3 VectorPosition { get { return position; } }
	/// <summary>
	/// Gets the angle (in degrees, around the y axis) of the object.
	/// </summary>
	public float Angle { get { return angle; } }
	#endregion
}
