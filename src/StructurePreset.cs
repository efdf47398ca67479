/*
 * Object preset for a structure: a structure prefab plus two selectable lists of top and bottom
 * preset objects, exposed read-only. The lists are returned directly, so callers work on the same
 * instances.
 */
using UnityEngine;

public class StructurePreset : ObjectPreset
{
	[SerializeField][HideInInspector] GameObject structureObject;
	[SerializeField][HideInInspector] StructurePresetObjectDropDownList topObjects = new StructurePresetObjectDropDownList();
	[SerializeField][HideInInspector] StructurePresetObjectDropDownList bottomObjects = new StructurePresetObjectDropDownList();
	
	public GameObject StructureObject
	{
		get
		{
			return structureObject;
		}
	}
	
	public StructurePresetObjectDropDownList TopObjects
	{
		get
		{
			return topObjects;
		}
	}
	
	public StructurePresetObjectDropDownList BottomObjects
	{
		get
		{
			return bottomObjects;
		}
	}
}
