/*
 * Fills the inventory badge grid with one badge per item category, in ItemManager's sort order,
 * then one theme badge, and hides any badges left over.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryCategoriesView : InventoryView<ItemCategoryBadge> {
    public InventoryCategoriesView() { }

    /// <summary>
    /// Handles the selectedpage change
    /// Override if you need to update the grid differently as default
    /// </summary>
    /// <param name="selectedPage">Selected page</param>
    public override void HandleSelectedPage(int selectedPage) {
        // Needs more badges than categories, because the theme badge sits at index Count; e.g. 5
        // categories use badges 0 to 4, plus badge 5 for the theme.
        List<int> sortedCategories = new List<int>(RENVEVIAManagerInstance<ItemManager>.Instance.ItemObjectsByCategory.Keys);
        sortedCategories.Sort(RENVEVIAManagerInstance<ItemManager>.Instance.SortCategories);

        // Badges past the category count are disabled. This includes the one that becomes the
        // theme badge below, which is enabled again afterwards.
        for(int i = 0; i < badges.Count; i++) {
            if(i < sortedCategories.Count) {
                badges[i].UpdateAppearance((ItemCategorySettings.ObjectCategories)sortedCategories[i]);
                if(!badges[i].gameObject.activeSelf) {
                    badges[i].Enable();
                }
            } else {
                if(badges[i].gameObject.activeSelf) {
                    badges[i].Disable();
                }
            }
        }

        // Add the theme badge
        badges[sortedCategories.Count].UpdateAppearanceToTheme();
        if(!badges[sortedCategories.Count].gameObject.activeSelf) {
            badges[sortedCategories.Count].Enable();
        }

        grid.repositionNow = true;
    }
} // InventoryCategoriesView
