/// <summary>
/// Drop down list of the button settings, one for each button type.
/// </summary>
[System.Serializable]
public class ButtonSettingsDropDownList : RENVEVIASelectionDropDownList<ButtonSettings>
{
	public ButtonSettingsDropDownList() : base(true)
	{
	}
}
