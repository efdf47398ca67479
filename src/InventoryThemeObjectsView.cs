using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inventory view of the item objects of a theme
/// </summary>
public class InventoryThemeObjectsView : InventoryObjectsView
{
	#region Fields
	private ThemeEvent.Themes theme = ThemeEvent.Themes.Default;
	#endregion

	#region Properties
	protected override List<ResourceData> resources
	{
		get
		{
			return RENVEVIAManagerInstance<ItemManager>.Instance.ItemObjectsByTheme[theme];
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Sets the theme of the view
	/// </summary>
	/// <param name="theme">Theme</param>
	public void UpdateTheme(ThemeEvent.Themes theme)
	{
		this.theme = theme;

		UpdateObjects();
	}
	#endregion
}
