/// <summary>
/// Editable list of StreetTemplateTheme entries, one per theme.
/// </summary>
[System.Serializable]
public class StreetTemplateThemeDropDownList : RENVEVIASelectionDropDownList<StreetTemplateTheme>
{
	public StreetTemplateThemeDropDownList () : base(false) {}
}
