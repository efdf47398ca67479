/*
 * Switches an inventory sidebar tab between four paged views (categories, a category's objects,
 * themes and a theme's objects), keeping at most one view enabled and the page indicators and
 * navigation buttons in step with it. Initialize finds the child objects and builds one PagesView
 * per mode into a dictionary keyed by mode. The InventoryMode setter does the switching: it
 * rebuilds the indicators from the new view's page count and selects page 0. Page selection,
 * refreshing and colour filtering go to the active view through the shared selectedPage and
 * inventoryMode fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InventoryTab : PagesTab
{
	public enum InventoryModes
	{
		CategoriesView,
		CategoryObjectsView,
		ThemesView,
		ThemeObjectsView
	}

	private Transform contentObject;

	private Vector3 contentPosition;

	private Dictionary<InventoryModes, PagesView> inventoryViews = new Dictionary<InventoryModes, PagesView>();

	private InventoryModes inventoryMode;

	private InventoryColorPanel inventoryColorPanel;

	private int maxPanelWidth;

	public InventoryModes InventoryMode
	{
		get
		{
			return inventoryMode;
		}
		set
		{
			// Disables the outgoing view before the field changes, so every mode must already be
			// in the dictionary; assigning the current mode again just re-reads its page count.
			inventoryViews[inventoryMode].Disable();
			inventoryMode = value;

			numberOfPages = inventoryViews[inventoryMode].NumberOfPages;

			pageIndicators.CreateIndicators(numberOfPages);
			// Places the indicators under the view's grid: with 4 rows, y = -(118 + 224 * 4) =
			// -1014.
			pageIndicators.transform.localPosition = new Vector3(pageIndicators.transform.localPosition.x, - (118 + 224 * inventoryViews[inventoryMode].NumberOfRows), pageIndicators.transform.localPosition.z);

			inventoryViews[inventoryMode].Enable();

			SetPageSelected(0);
		}
	}

	protected override int numberOfActivePages
	{
		get
		{
			return numberOfPages;
		}
	}

	public PagesView ActivePagesView
	{
		get
		{
			return inventoryViews[inventoryMode];
		}
	}

	public override void Initialize(int sidebarWidth)
	{
		// Must be found before base.Initialize, which initializes the indicators with
		// numberOfActivePages, still 0 at this point.
		pageIndicators = transform.FindChild("InventoryContent/PageIndicators").GetComponent<PageIndicators>();

		// Width left for the colour panel beside the sidebar, e.g. 1280 - 300 = 980.
		maxPanelWidth = UIManager.Instance.UIRoot.manualWidth - sidebarWidth;

		base.Initialize();

		previousPageButton = transform.FindChild("InventoryContent/PreviousPageButton").gameObject;
		nextPageButton = transform.FindChild("InventoryContent/NextPageButton").gameObject;

		contentObject = transform.FindChild("InventoryContent");
		contentPosition = contentObject.localPosition;

		inventoryColorPanel = transform.FindChild("InventoryColorPanel").GetComponent<InventoryColorPanel>();
		inventoryColorPanel.Initialize();

		foreach(InventoryModes inventoryMode in Enum.GetValues(typeof(InventoryModes)))
		{
			AddInventoryView(inventoryMode);
		}

		Disable();
	}

	private void AddInventoryView(InventoryModes inventoryMode)
	{
		// Each view is a child named after its mode, such as InventoryContent/ThemesView.
		inventoryViews.Add(inventoryMode, transform.FindChild(string.Format("InventoryContent/{0}", inventoryMode)).GetComponent<PagesView>());
		inventoryViews[inventoryMode].Initialize();
	}

	public override void Enable()
	{
		foreach(KeyValuePair<InventoryModes, PagesView> inventoryView in inventoryViews)
		{
			if(inventoryView.Key.Equals(inventoryMode))
			{
				inventoryView.Value.Enable();
			}
			else
			{
				inventoryView.Value.Disable();
			}
		}

		base.Enable();

		// In the interior view the content shifts left by half the close button width, and the
		// colour panel loses the full width, e.g. 980 - 60 = 920.
		contentObject.localPosition = new Vector3(contentPosition.x - (GameManager.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView) ? UIManager.Instance.Get<SidebarMenu>().CloseButtonWidth * 0.5f : 0f), contentObject.localPosition.y, contentObject.localPosition.z);

		inventoryColorPanel.UpdateContentWidth(maxPanelWidth - (GameManager.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView) ? UIManager.Instance.Get<SidebarMenu>().CloseButtonWidth : 0));

		// Redraws the current page before the indicators and the view are synced to it.
		Refresh();

		SetPageSelected(selectedPage);
	}

	public override void Disable()
	{
		base.Disable();

		inventoryColorPanel.Close();

		foreach(KeyValuePair<InventoryModes, PagesView> inventoryView in inventoryViews)
		{
			inventoryView.Value.Disable();
		}
	}

	public void SetObjectsView(ItemCategorySettings.ObjectCategories category)
	{
		((InventoryCategoryObjectsView)inventoryViews[InventoryModes.CategoryObjectsView]).UpdateCategory(category);

		// The view's content is updated before the mode switch, so the setter reads the new page
		// count.
		InventoryMode = InventoryModes.CategoryObjectsView;
	}

	public void SetObjectsView(ThemeEvent.Themes theme)
	{
		((InventoryThemeObjectsView)inventoryViews[InventoryModes.ThemeObjectsView]).UpdateTheme(theme);

		InventoryMode = InventoryModes.ThemeObjectsView;
	}

	public override void SetPageSelected(int selectedPage)
	{
		base.SetPageSelected(selectedPage);

		// The base call updates indicators and buttons, then the active view shows that page.
		inventoryViews[inventoryMode].HandleSelectedPage(selectedPage);
	}

	public void SetActiveColors(List<ItemColorSettings.ColorTypes> newColors)
	{
		foreach(KeyValuePair<InventoryModes, PagesView> inventoryView in inventoryViews)
		{
			// Every view gets the filter, not just the visible one, so a later mode switch uses
			// the same colours.
			inventoryView.Value.ActiveColors = newColors;
		}

		Refresh();
		// Reassigning the same mode rebuilds the indicators for the filtered page count and
		// returns to page 0.
		InventoryMode = inventoryMode;
	}

	public override void Reset()
	{
		// When already on categories nothing changes, so the selected page is kept.
		if(!InventoryMode.Equals(InventoryModes.CategoriesView))
		{
			InventoryMode = InventoryModes.CategoriesView;
		}
	}

	public override void Refresh()
	{
		ActivePagesView.Refresh(selectedPage);		
	}

	public GameObject GetBadgeObject(InventoryModes inventoryMode)
	{
		return inventoryViews[inventoryMode].GetBadgeObject();
	}
}
