/// <summary>
/// Serializable drop-down list of ItemColorSettings whose constructor passes false to its base.
/// </summary>
[System.Serializable]
public class ItemColorSettingsDropDownList : RENVEVIASelectionDropDownList<ItemColorSettings>
{
    public ItemColorSettingsDropDownList() : base(false)
    {

    }
}
