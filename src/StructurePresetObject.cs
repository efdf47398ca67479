using System;
using UnityEngine;

/// <summary>
/// A top or bottom object of a structure preset.
/// </summary>
[Serializable]
public class StructurePresetObject : RENVEVIAClass {

	#region Fields
	[Tooltip("The identifier of the object")]
	[SerializeField] private string id;
	[Tooltip("The object placed on the structure")]
	[SerializeField] private GameObject presetObject;
	#endregion

	#region Properties
	/// <summary>
	/// The identifier of the object.
	/// </summary>
	public string Id { get { return id; } }

	/// <summary>
	/// The object placed on the structure.
	/// </summary>
	public GameObject PresetObject { get { return presetObject; } }
	#endregion
}
