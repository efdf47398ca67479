/// <summary>
/// Editable list of StructurePresetObject entries.
/// </summary>
[System.Serializable]
public class StructurePresetObjectDropDownList : RENVEVIASelectionDropDownList<StructurePresetObject>
{
	public StructurePresetObjectDropDownList () : base(false) {}
}
