using System;

/// <summary>
/// The colors of a collect currency floater, one per color mode.
/// </summary>
[Serializable]
public class WorldMapCollectCurrencyFloaterObjectColorModeDropDownList : RENVEVIASelectionDropDownList<WorldMapCollectCurrencyFloaterObjectColorMode> {

	#region Methods
	public WorldMapCollectCurrencyFloaterObjectColorModeDropDownList() : base(true) { }
	#endregion
}
