using System;

/// <summary>
/// The transforms of the instances of a world map object.
/// </summary>
[Serializable]
public class WorldMapTransformSettingsDropDownList : RENVEVIASelectionDropDownList<WorldMapTransformSettings> {

	#region Methods
	public WorldMapTransformSettingsDropDownList() : base(false) { }
	#endregion
}
