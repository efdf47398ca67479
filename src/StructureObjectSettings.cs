/*
 * Settings for a structure resource: the templates it applies to and its width and length,
 * defaulting to 5 by 5.
 */
using UnityEngine;

public class StructureObjectSettings : EntityObjectSettings
{
	#region Private Fields
	[Tooltip("Applicable templates by identifier, e.g. STREET_TEMPLATE_COUNTRYSIDE")]
	[SerializeField, HideInInspector]
	private string[] applicableTemplates = new string[1];

	[SerializeField, HideInInspector]
	[Tooltip("Width and length of the structure")]
	protected int[] structureSize = { 5, 5 };

	#endregion
}
