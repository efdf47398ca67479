using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Color filter of the inventory: a panel of color options that can be toggled; the items views show the items of the active colors
/// </summary>
public class InventoryColorPanel : UIObject
{
	#region Fields
	private GameObject contentObject;
	private UISprite backgroundSprite;
	private UIGrid colorGrid;

	private Dictionary<ItemColorSettings.ColorTypes, ItemColorOption> colorOptions = new Dictionary<ItemColorSettings.ColorTypes, ItemColorOption>();
	private Dictionary<ItemColorSettings.ColorTypes, UIToggle> colorToggles = new Dictionary<ItemColorSettings.ColorTypes, UIToggle>();
	#endregion

	#region Methods
	/// <summary>
	/// Initialize this instance: creates a color option for each available color
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		contentObject = transform.FindChild("Content").gameObject;
		backgroundSprite = transform.FindChild("Content/BackgroundSprite").GetComponent<UISprite>();
		colorGrid = transform.FindChild("Content/Grid").GetComponent<UIGrid>();

		ItemColorOption itemColorOptionPrefab = Resources.Load<ItemColorOption>("Prefabs/Objects/Messages/Objects/ItemColorOption");

		foreach(ItemColorSettings colorSettings in RENVEVIAManagerInstance<ItemManager>.Instance.AvailableColors.List)
		{
			ItemColorOption itemColorOption = InstantiateUIObject<ItemColorOption>(itemColorOptionPrefab, colorGrid.transform, colorSettings.Type.ToString(), delegate(ItemColorOption o)
			{
				o.Initialize();
			});
			itemColorOption.UpdateColor(false, colorSettings);

			UIToggle colorToggle = itemColorOption.gameObject.AddComponent<UIToggle>();
			colorToggle.onChange.Add(new EventDelegate(this, "UpdateActiveColors"));

			colorOptions.Add(colorSettings.Type, itemColorOption);
			colorToggles.Add(colorSettings.Type, colorToggle);
		}

		colorGrid.repositionNow = true;

		Close();
	}

	/// <summary>
	/// Opens or closes the panel
	/// </summary>
	public void Toggle()
	{
		contentObject.SetActive(!contentObject.activeSelf);
	}

	/// <summary>
	/// Closes the panel
	/// </summary>
	public void Close()
	{
		contentObject.SetActive(false);
	}

	/// <summary>
	/// Fits the panel to the width of the inventory content
	/// </summary>
	/// <param name="width">Width of the content</param>
	public void UpdateContentWidth(int width)
	{
		backgroundSprite.width = width;
	}

	/// <summary>
	/// Shows the toggled colors and filters the inventory by them; called on a color option's toggle
	/// </summary>
	public void UpdateActiveColors()
	{
		List<ItemColorSettings.ColorTypes> activeColors = new List<ItemColorSettings.ColorTypes>();

		foreach(KeyValuePair<ItemColorSettings.ColorTypes, UIToggle> colorToggle in colorToggles)
		{
			colorOptions[colorToggle.Key].UpdateColor(colorToggle.Value.value);

			if(colorToggle.Value.value)
			{
				activeColors.Add(colorToggle.Key);
			}
		}

		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(s => s.GetSidebarTab<InventoryTab>().SetActiveColors(activeColors));
	}
	#endregion
}
