/// <summary>
/// Serializable drop-down list of ResourceCollectionData whose constructor passes true to its base.
/// </summary>
[System.Serializable]
public class ResourceCollectionDataDropDownList : RENVEVIASelectionDropDownList<ResourceCollectionData>
{
    public ResourceCollectionDataDropDownList() : base(true)
    {

    }
}
