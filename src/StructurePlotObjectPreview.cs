using System;
using UnityEngine;

/// <summary>
/// Preview of a house (structure plot object) in the popups
/// </summary>
public class StructurePlotObjectPreview : UIObject
{
	#region Fields
	[SerializeField]
	[Tooltip("Position of the preview object")]
	private Vector3 position = Vector3.zero;

	[SerializeField]
	[Tooltip("Rotation (y) of the preview object")]
	private float rotation = 0f;

	[SerializeField]
	[Tooltip("Scale of the preview object")]
	private float scale = 100f;

	private StructurePlotObject structurePlotObject;
	#endregion

	#region Methods
	/// <summary>
	/// Replaces the previewed object by an instance of the structure object on this preview's layer, and builds it
	/// </summary>
	/// <param name="structureObject">Structure object (prefab with a StructurePlotObject)</param>
	/// <param name="buildAction">Builds the previewed object</param>
	public void UpdateObject(GameObject structureObject, Action<StructurePlotObject> buildAction)
	{
		// Destroy only takes effect at the end of the frame, so the old and the new preview both
		// exist for the rest of this frame.
		if(structurePlotObject.Exists())
		{
			Destroy(structurePlotObject.gameObject);
		}

		structurePlotObject = structureObject.InstantiateGameObject(transform, position, rotation, scale, "StructurePlotObject", true).GetComponent<StructurePlotObject>();

		buildAction(structurePlotObject);
	}
	#endregion
}
