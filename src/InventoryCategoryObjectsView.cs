using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inventory view of the item objects of a category
/// </summary>
public class InventoryCategoryObjectsView : InventoryObjectsView
{
	#region Fields
	private ItemCategorySettings.ObjectCategories category = ItemCategorySettings.ObjectCategories.Unsorted;

	private List<ItemObjectSettings> shownObjects = new List<ItemObjectSettings>();
	#endregion

	#region Properties
	protected override List<ResourceData> resources
	{
		get
		{
			return RENVEVIAManagerInstance<ItemManager>.Instance.ItemObjectsByCategory[(int)category];
		}
	}

	protected override ItemCategorySettings.ObjectCategories objectCategory
	{
		get
		{
			return category;
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Sets the category of the view
	/// </summary>
	/// <param name="category">Item category</param>
	public void UpdateCategory(ItemCategorySettings.ObjectCategories category)
	{
		this.category = category;

		UpdateObjects();
	}

	/// <summary>
	/// Shows the objects of the selected page
	/// </summary>
	/// <param name="selectedPage">Selected page</param>
	public override void HandleSelectedPage(int selectedPage)
	{
		base.HandleSelectedPage(selectedPage);

		for(int i = selectedPage * numberOfObjectsPerPage; i < objects.Count && i < (selectedPage + 1) * numberOfObjectsPerPage; i++)
		{
			shownObjects.SafelyAdd(objects[i]);
		}
	}

	/// <summary>
	/// Disables this instance; the items shown are no longer new
	/// </summary>
	public override void Disable()
	{
		base.Disable();

		shownObjects.HandleAction(o => o.RemoveAsNewItem(category));
		shownObjects.Clear();
	}
	#endregion
}
