/*
 * Drop-down list of WorldMapSettings assets, passing the load mode and folder to the base list.
 */
using UnityEngine;

public class WorldMapSettingsDropDownList : RENVEVIAScriptableObjectDropDownList<WorldMapSettings>
{
    public WorldMapSettingsDropDownList(AssetBundleManager.LoadAssetModes loadAssetMode, string assetsFolder) : base(loadAssetMode, assetsFolder)
    {
    }
}
