/// <summary>
/// Editable list of StructurePlotTemplate entries.
/// </summary>
[System.Serializable]
public class StructurePlotTemplateDropDownList : RENVEVIASelectionDropDownList<StructurePlotTemplate>
{
	public StructurePlotTemplateDropDownList () : base(false) {}
}
