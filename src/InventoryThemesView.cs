using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inventory view of the themes that have items
/// </summary>
public class InventoryThemesView : InventoryView<ItemThemeBadge>
{
	#region Methods
	/// <summary>
	/// Shows a badge for each theme that has items
	/// </summary>
	/// <param name="selectedPage">Selected page</param>
	public override void HandleSelectedPage(int selectedPage)
	{
		List<ThemeEvent.Themes> themes = new List<ThemeEvent.Themes>(RENVEVIAManagerInstance<ItemManager>.Instance.ItemObjectsByTheme.Keys);
		themes.Sort();

		for(int i = 0; i < badges.Count; i++)
		{
			if(i < themes.Count)
			{
				if(!badges[i].gameObject.activeSelf)
				{
					badges[i].Enable();
				}
				badges[i].UpdateAppearance(themes[i]);
			}
			else if(badges[i].gameObject.activeSelf)
			{
				badges[i].Disable();
			}
		}

		grid.repositionNow = true;
	}
	#endregion
}
