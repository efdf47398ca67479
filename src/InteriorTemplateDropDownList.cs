/// <summary>
/// Drop-down list of InteriorTemplate assets, loaded from an assets folder with the given load
/// mode.
/// </summary>
public class InteriorTemplateDropDownList : RENVEVIAScriptableObjectDropDownList<InteriorTemplate>
{
	public InteriorTemplateDropDownList(AssetBundleManager.LoadAssetModes loadAssetMode, string assetsFolder) : base(loadAssetMode, assetsFolder, false, false) {}
}
