/// <summary>
/// Serializable drop-down list of ItemCategorySettings whose constructor passes false to its base.
/// </summary>
[System.Serializable]
public class ItemCategorySettingsDropDownList : RENVEVIASelectionDropDownList<ItemCategorySettings>
{
    public ItemCategorySettingsDropDownList() : base(false)
    {

    }
}
