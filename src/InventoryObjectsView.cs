using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inventory view of item objects in pages, filtered by the active colors; base of the category and theme objects views
/// </summary>
public class InventoryObjectsView : InventoryView<ItemObjectBadge>
{
	#region Fields
	protected List<ItemObjectSettings> objects = new List<ItemObjectSettings>();
	#endregion

	#region Properties
	/// <summary>
	/// Items of the view
	/// </summary>
	protected virtual List<ResourceData> resources
	{
		get
		{
			return new List<ResourceData>();
		}
	}

	/// <summary>
	/// Category the badges show new items of
	/// </summary>
	protected virtual ItemCategorySettings.ObjectCategories objectCategory
	{
		get
		{
			return ItemCategorySettings.ObjectCategories.Unsorted;
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Initialize this instance
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		badges.HandleAction(b => b.InventoryObjectsView = this);
	}

	/// <summary>
	/// Updates the objects of the view (those with an active color, if any) and its number of pages
	/// </summary>
	protected void UpdateObjects()
	{
		objects.Clear();

		resources.HandleAction(r => activeColors.IsNullOrEmpty() || r.IsMatch(activeColors), delegate(ResourceData r)
		{
			ItemObjectSettings itemObjectSettings = r.GetObject<ItemObjectSettings>();
			itemObjectSettings.ResourceObject = r;
			objects.Add(itemObjectSettings);
		});

		numberOfPages = Mathf.CeilToInt(objects.Count / (float)numberOfObjectsPerPage);
	}

	/// <summary>
	/// Refreshes the objects and shows the selected page
	/// </summary>
	/// <param name="selectedPage">Selected page</param>
	public override void Refresh(int selectedPage)
	{
		UpdateObjects();

		HandleSelectedPage(selectedPage);
	}

	/// <summary>
	/// Shows the objects of the selected page
	/// </summary>
	/// <param name="selectedPage">Selected page</param>
	public override void HandleSelectedPage(int selectedPage)
	{
		for(int i = 0; i < badges.Count; i++)
		{
			int index = selectedPage * numberOfObjectsPerPage + i;

			if(index < objects.Count)
			{
				if(!badges[i].gameObject.activeSelf)
				{
					badges[i].Enable();
				}
				badges[i].UpdateAppearance(objects[index], objects, objectCategory);
			}
			else if(badges[i].gameObject.activeSelf)
			{
				badges[i].Disable();
			}
		}

		grid.repositionNow = true;
	}

	/// <summary>
	/// Refreshes the information of the badge showing the item
	/// </summary>
	/// <param name="id">Item identifier</param>
	public override void RefreshBadge(string id)
	{
		badges.HandleAction(b => b.CurrentId.Equals(id), b => b.RefreshItemInformation());
	}
	#endregion
}
