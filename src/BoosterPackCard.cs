using UnityEngine;
using System.Collections.Generic;
using System;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable]
public class BoosterPackCard : RENVEVIAClass
{
	#region Enums
	public enum BoosterPackCardFilterTypes
	{
		None,
		SpecificSettings
	}
	#endregion

	#region Enums
	public enum BoosterPackCardTypes
	{
		SpecificTheme,
		SpecificCategory
	}
	#endregion

	#region Enums
	public enum BoosterPackIgnoreSettings
	{
		None,
		IgnoreCategorySettings,
		IgnoreThemeSettings,
		IgnoreAllSettings
	}
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private BoosterPackCardFilterTypes boosterPackCardFilterType = BoosterPackCardFilterTypes.None;
	[HideInInspector]
	[SerializeField]
	private BoosterPackIgnoreSettings boosterPackIgnoreSettings = BoosterPackIgnoreSettings.None;
	[HideInInspector]
	[SerializeField]
	private BoosterPackCardTypes boosterPackCardType = BoosterPackCardTypes.SpecificTheme;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private ThemeEvent.Themes theme;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private ItemCategorySettings.ObjectCategories itemCategory = ItemCategorySettings.ObjectCategories.Unsorted;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private BoosterPackCardRarityChanceDropDownList rarityChances = new BoosterPackCardRarityChanceDropDownList();
	#endregion

	#region Properties
	/// <summary>
	/// Gets the rarity chances available.
	/// </summary>
	/// <value>The available rarity chances.</value>
	public List<ItemRaritySettings.RaritySettings> AvailableRarities { get { return rarityChances.AvailableRarities; } }
	#endregion

	#region Methods
	/// <summary>
	/// Gets a random card, which is part of this card's filter type.
	/// </summary>
	/// <returns>The card.</returns>
	/// <param name="allResources">All resources.</param>
	public ItemObjectSettings GetRandomCard(BoosterPackSettings.BoosterPackFilterTypes boosterPackFilterType, BoosterPackSettings.BoosterPackTypes boosterPackType, ThemeEvent.Themes theme, bool useThemeCalendarDateOnly, ItemCategorySettings.ObjectCategories itemCategory, List<ResourceData> allResources)
	{
		int categoryFilter = boosterPackCardFilterType.Equals(BoosterPackCardFilterTypes.SpecificSettings) && boosterPackCardType.Equals(BoosterPackCardTypes.SpecificCategory) ? (int)this.itemCategory : -1;
		int themeFilter = boosterPackCardFilterType.Equals(BoosterPackCardFilterTypes.SpecificSettings) && boosterPackCardType.Equals(BoosterPackCardTypes.SpecificTheme) ? (int)this.theme : -1;

		if(!boosterPackIgnoreSettings.Equals(BoosterPackIgnoreSettings.IgnoreAllSettings) && boosterPackFilterType.Equals(BoosterPackSettings.BoosterPackFilterTypes.SpecificSettings))
		{
			if(!boosterPackIgnoreSettings.Equals(BoosterPackIgnoreSettings.IgnoreCategorySettings) && categoryFilter.IsNegative() && boosterPackType.Equals(BoosterPackSettings.BoosterPackTypes.SpecificCategory))
			{
				categoryFilter = (int)itemCategory;
			}

			if(!boosterPackIgnoreSettings.Equals(BoosterPackIgnoreSettings.IgnoreThemeSettings) && !useThemeCalendarDateOnly && themeFilter.IsNegative() && boosterPackType.Equals(BoosterPackSettings.BoosterPackTypes.SpecificTheme))
			{
				themeFilter = (int)theme;
			}
		}

		if(categoryFilter.IsNegative())
		{
			categoryFilter = ItemManager.Instance.EmptyCategories;
		}

		List<ItemRaritySettings.RaritySettings> availableRarities = new List<ItemRaritySettings.RaritySettings>();
		List<ResourceData> typeFilteredObjects = allResources.FindAll(delegate(ResourceData i)
		{
			return i.IsMatch(categoryFilter, themeFilter, availableRarities);
		});

		if(typeFilteredObjects.IsNullOrEmpty())
		{
			return null;
		}

		ItemRaritySettings.RaritySettings rarityFilter = rarityChances.GetRandomRarity(availableRarities);
		ResourceData filteredRandomObject = typeFilteredObjects.FindAll(delegate(ResourceData i)
		{
			return i.IsMatch(rarityFilter);
		}).RandomEntry();

		ItemObjectSettings randomObject = filteredRandomObject.GetObject<ItemObjectSettings>();
		randomObject.ResourceObject = filteredRandomObject;

		return randomObject;
	}
	#endregion
}
