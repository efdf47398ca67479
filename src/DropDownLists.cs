/// <summary>
/// Serializable drop-down list types, each fixing the element type of the generic selection list
/// and passing a constructor flag to its base; one subclass per data type.
/// </summary>
[System.Serializable]
public class BoosterPackTemplateDropDownList : RENVEVIASelectionDropDownList<BoosterPackTemplate>
{
	#region Constructors

	public BoosterPackTemplateDropDownList() : base(false)
	{
	}

	#endregion
}

[System.Serializable]
public class SettingsButtonDataDropDownList : RENVEVIASelectionDropDownList<SettingsButtonData>
{
	#region Constructors

	public SettingsButtonDataDropDownList() : base(false)
	{
	}

	#endregion
}

[System.Serializable]
public class SettingsContentDataDropDownList : RENVEVIASelectionDropDownList<SettingsContentData>
{
	#region Constructors

	/// <summary>
	/// Passes true to the base constructor, where the other three lists pass false.
	/// </summary>
	public SettingsContentDataDropDownList() : base(true)
	{
	}

	#endregion
}

[System.Serializable]
public class SidebarButtonDataDropDownList : RENVEVIASelectionDropDownList<SidebarButtonData>
{
	#region Constructors

	public SidebarButtonDataDropDownList() : base(false)
	{
	}

	#endregion
}
