/// <summary>
/// Drop-down list of StreetTemplate assets, loaded from an assets folder with the given load mode.
/// </summary>
public class StreetTemplateDropDownList : RENVEVIAScriptableObjectDropDownList<StreetTemplate>
{
	public StreetTemplateDropDownList(AssetBundleManager.LoadAssetModes loadAssetMode, string assetsFolder) : base(loadAssetMode, assetsFolder, false, false) {}
}
