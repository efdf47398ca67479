/// <summary>
/// Drop-down list of StructurePreset assets, loaded from an assets folder with the given load mode.
/// </summary>
public class StructurePresetDropDownList : RENVEVIAScriptableObjectDropDownList<StructurePreset>
{
	public StructurePresetDropDownList(AssetBundleManager.LoadAssetModes loadAssetMode, string assetsFolder) : base(loadAssetMode, assetsFolder, false, false) {}
}
