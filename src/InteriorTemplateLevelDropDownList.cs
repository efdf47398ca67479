/// <summary>
/// Drop-down list of InteriorTemplateLevel assets, loaded from an assets folder with the given load
/// mode.
/// </summary>
public class InteriorTemplateLevelDropDownList : RENVEVIAScriptableObjectDropDownList<InteriorTemplateLevel>
{
	public InteriorTemplateLevelDropDownList(AssetBundleManager.LoadAssetModes loadAssetMode, string assetsFolder) : base(loadAssetMode, assetsFolder, false, false) {}
}
