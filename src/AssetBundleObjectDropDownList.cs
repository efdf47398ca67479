/*
 * A typed drop-down list of AssetBundleObject assets that passes the load mode and folder straight
 * to its base.
 */
using RENVEVIA.Data;
using RENVEVIA.UI;
using UnityEngine;

public class AssetBundleObjectDropDownList : RENVEVIAScriptableObjectDropDownList<AssetBundleObject>
{
	public AssetBundleObjectDropDownList(AssetBundleManager.LoadAssetModes loadAssetMode, string assetsFolder) : base(loadAssetMode, assetsFolder) { }
}
