/*
 * Holds the list of asset-bundle objects, which is built at Initialize with mode None, and turns
 * editor asset paths into lowercase bundle-relative names while the game is playing.
 */
using RENVEVIA.Data;
using RENVEVIA.Tools;
using RENVEVIA.UI;
using UnityEngine;

public class AssetBundleManager : RENVEVIAManagerInstance<AssetBundleManager>
{
	public enum LoadAssetModes
	{
		None,
		LoadFromAssets,
		LoadFromAssetBundles
	}

	private AssetBundleObjectDropDownList assetBundleObjects;
	private string assetsFolder = "Assets/Packages/AssetBundleManager/Resources/Data/AssetBundles";
	private string searchPattern = "AssetBundleResources/";

	public override void Initialize()
	{
		base.Initialize();
		assetBundleObjects = new AssetBundleObjectDropDownList(LoadAssetModes.None, assetsFolder);
	}

	/// <summary>
	/// This reports LoadFromAssetBundles regardless of the None mode the list was built with.
	/// </summary>
	public LoadAssetModes LoadAssetMode { get { return LoadAssetModes.LoadFromAssetBundles; } }

	public string UpdateAssetsFolder(string assetsFolder)
	{
		// Everything after the first "AssetBundleResources/" is kept and lowercased, so
		// "X/AssetBundleResources/Data/Hero" becomes "data/hero"; outside play mode, or without
		// the marker, the path is returned unchanged.
		return ((Application.isPlaying && assetsFolder.Contains(searchPattern)) ?
			assetsFolder.Substring((assetsFolder.IndexOf(searchPattern) + searchPattern.Length)).ToLower() : assetsFolder);
	}
}
