using UnityEngine;

/// <summary>
/// A drop-down list of every asset of type T in an assets folder.
/// </summary>
public class RENVEVIAScriptableObjectDropDownList<T> : RENVEVIASelectionDropDownList<T> where T : ScriptableObject {

	#region Fields
	private const string resourcesFolder = "Resources/";
	#endregion

	#region Methods
	/// <summary>
	/// Initializes a new instance of the <see cref="RENVEVIAScriptableObjectDropDownList{T}"/> class with every asset of type T in the folder.
	/// </summary>
	/// <param name="loadAssetMode">Where the editor takes the assets from; in the player they are in Resources.</param>
	/// <param name="assetsFolder">The folder, relative to Resources or an Assets path that runs through a Resources folder.</param>
	/// <param name="isEditorMenuList">Editor only: the list is shown in the editor's menu (the build profiles).</param>
	/// <param name="uniqueEntries">Editor only: see <see cref="RENVEVIASelectionDropDownList{T}"/>.</param>
	public RENVEVIAScriptableObjectDropDownList(AssetBundleManager.LoadAssetModes loadAssetMode, string assetsFolder, bool isEditorMenuList = false, bool uniqueEntries = false) : base(uniqueEntries) {
		int resourcesIndex = assetsFolder.LastIndexOf(resourcesFolder);
		list.AddRange(Resources.LoadAll<T>(resourcesIndex < 0 ? assetsFolder : assetsFolder.Substring(resourcesIndex + resourcesFolder.Length)));
	}
	#endregion
}
