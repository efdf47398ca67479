/*
 * Holds the item colour, rarity and category settings from the inspector, plus lookups over them.
 * Each Get*Settings method fills a dictionary from its list on the first call and then indexes it,
 * so a key that is not configured throws. ItemObjectsByCategory and ItemObjectsByTheme group the
 * active item resources from ResourceManager once and cache the result. EmptyCategories and
 * SortCategories derive values from the category flags and from the order of the configured list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : ObjectManager<ItemManager>
{
	#region Public Fields
	[SerializeField]
	[Tooltip("Available item colors")]
	[HideInInspector]
	private ItemColorSettingsDropDownList availableColors = new ItemColorSettingsDropDownList();

	[HideInInspector]
	[SerializeField]
	[Tooltip("Item rarity settings")]
	private ItemRaritySettingsDropDownList raritySettings = new ItemRaritySettingsDropDownList();

	[Tooltip("Item category settings")]
	[HideInInspector]
	[SerializeField]
	private ItemCategorySettingsDropDownList categorySettings = new ItemCategorySettingsDropDownList();

	[HideInInspector]
	[Tooltip("Default item icon identifier")]
	[SerializeField]
	private string defaultItemIconId = "cards_color";

	#endregion

	#region Private Fields
	/// <summary>
	/// Lazy caches keyed by enum value. Each is filled from its serialized list on the first lookup
	/// and is not rebuilt while it holds entries.
	/// </summary>
	[NonSerialized]
	private Dictionary<ItemRaritySettings.RaritySettings, ItemRaritySettings> raritySettingsDictionary = new Dictionary<ItemRaritySettings.RaritySettings, ItemRaritySettings>();

	[NonSerialized]
	private Dictionary<ItemCategorySettings.ObjectCategories, ItemCategorySettings> categorySettingsDictionary = new Dictionary<ItemCategorySettings.ObjectCategories, ItemCategorySettings>();

	[NonSerialized]
	private Dictionary<ItemColorSettings.ColorTypes, ItemColorSettings> colorSettingsDictionary = new Dictionary<ItemColorSettings.ColorTypes, ItemColorSettings>();

	/// <summary>
	/// Keyed by the int value of a single category flag; an item carrying several flags appears
	/// under each of them.
	/// </summary>
	[NonSerialized]
	private Dictionary<int, List<ResourceData>> itemObjectsByCategory = new Dictionary<int, List<ResourceData>>();

	[NonSerialized]
	private Dictionary<ThemeEvent.Themes, List<ResourceData>> itemObjectsByTheme = new Dictionary<ThemeEvent.Themes, List<ResourceData>>();

	#endregion

	#region Public Properties
	public ItemColorSettingsDropDownList AvailableColors
	{
		get
		{
			return availableColors;
		}
	}

	public ItemRaritySettingsDropDownList RaritySettings
	{
		get
		{
			return raritySettings;
		}
	}

	public string DefaultItemIconId
	{
		get
		{
			return defaultItemIconId;
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// A rarity listed twice makes Add throw while the cache is built.
	/// </summary>
	public ItemRaritySettings GetRaritySettings(ItemRaritySettings.RaritySettings raritySetting)
	{
		if (raritySettingsDictionary.IsNullOrEmpty())
		{
			foreach (ItemRaritySettings itemRaritySettings in raritySettings.List)
			{
				raritySettingsDictionary.Add(itemRaritySettings.RaritySetting, itemRaritySettings);
			}
		}
		return raritySettingsDictionary[raritySetting];
	}

	/// <summary>
	/// The category may combine several flags. Enum.GetValues yields values in ascending order, so
	/// the lowest set flag decides the result. Returns null when no flag matches.
	/// </summary>
	public ItemCategorySettings GetCategorySettings(ItemCategorySettings.ObjectCategories category)
	{
		if (categorySettingsDictionary.IsNullOrEmpty())
		{
			foreach (ItemCategorySettings categorySetting in categorySettings.List)
			{
				categorySettingsDictionary.Add(categorySetting.Category, categorySetting);
			}
		}
		foreach (ItemCategorySettings.ObjectCategories subCategory in Enum.GetValues(typeof(ItemCategorySettings.ObjectCategories)))
		{
			if (category.HasFlag(subCategory))
			{
				return categorySettingsDictionary[subCategory];
			}
		}
		return null;
	}

	/// <summary>
	/// Joins the badge names of every set flag with ", " in ascending flag order; a category with
	/// no flags set gives an empty string.
	/// </summary>
	public string GetDisplayNameFromCategories(ItemCategorySettings.ObjectCategories category)
	{
		List<string> badgeNames = new List<string>();
		foreach (ItemCategorySettings.ObjectCategories subCategory in Enum.GetValues(typeof(ItemCategorySettings.ObjectCategories)))
		{
			if (category.HasFlag(subCategory))
			{
				badgeNames.Add(GetCategorySettings(subCategory).BadgeName);
			}
		}
		return String.Join(", ", badgeNames.ToArray());
	}

	public ItemColorSettings GetColorSettings(ItemColorSettings.ColorTypes colorType)
	{
		if (colorSettingsDictionary.IsNullOrEmpty())
		{
			foreach (ItemColorSettings colorSetting in availableColors.List)
			{
				colorSettingsDictionary.Add(colorSetting.Type, colorSetting);
			}
		}
		return colorSettingsDictionary[colorType];
	}

	/// <summary>
	/// Inactive items are skipped. The cache counts as built only when it has entries, so if no
	/// active item has any category, the grouping runs again on every access.
	/// </summary>
	public Dictionary<int, List<ResourceData>> ItemObjectsByCategory
	{
		get
		{
			if (itemObjectsByCategory.IsFilled())
			{
				return itemObjectsByCategory;
			}
			List<ResourceData> items = ResourceManager.Instance.GetObjects(EntityObject.ObjectTypes.Item);
			foreach (ResourceData item in items)
			{
				if (!item.IsActive)
				{
					continue;
				}
				ItemCategorySettings.ObjectCategories objectCategories = (ItemCategorySettings.ObjectCategories)item.Categories;
				foreach (ItemCategorySettings.ObjectCategories category in Enum.GetValues(typeof(ItemCategorySettings.ObjectCategories)))
				{
					int index = (int)category;
					if (objectCategories.HasFlag(category))
					{
						if (!itemObjectsByCategory.ContainsKey(index))
						{
							itemObjectsByCategory.Add(index, new List<ResourceData>());
						}
						itemObjectsByCategory[index].Add(item);
					}
				}
			}
			return itemObjectsByCategory;
		}
	}

	/// <summary>
	/// ORs together every category not found in ItemObjectSettings.UnlockedCategories and returns
	/// -1 instead of 0 when all categories are unlocked.
	/// </summary>
	public int EmptyCategories
	{
		get
		{
			ItemCategorySettings.ObjectCategories objectCategories = 0;
			foreach (ItemCategorySettings.ObjectCategories category in Enum.GetValues(typeof(ItemCategorySettings.ObjectCategories)))
			{
				if (!ItemObjectSettings.UnlockedCategories.Contains(category))
				{
					objectCategories |= category;
				}
			}
			return ((int)objectCategories).Equals(0) ? -1 : (int)objectCategories;
		}
	}

	/// <summary>
	/// Groups active items by their Theme value cast to ThemeEvent.Themes; like the category cache,
	/// it is rebuilt while empty.
	/// </summary>
	public Dictionary<ThemeEvent.Themes, List<ResourceData>> ItemObjectsByTheme
	{
		get
		{
			if (itemObjectsByTheme.IsFilled())
			{
				return itemObjectsByTheme;
			}
			List<ResourceData> items = ResourceManager.Instance.GetObjects(EntityObject.ObjectTypes.Item);
			foreach (ResourceData item in items)
			{
				if (!item.IsActive)
				{
					continue;
				}
				ThemeEvent.Themes theme = (ThemeEvent.Themes)item.Theme;
				if (!itemObjectsByTheme.ContainsKey(theme))
				{
					itemObjectsByTheme.Add(theme, new List<ResourceData>());
				}
				itemObjectsByTheme[theme].Add(item);
			}
			return itemObjectsByTheme;
		}
	}

	/// <summary>
	/// Comparison that orders category ints by their position in the configured list. A category
	/// missing from the list gets index -1 and therefore sorts first.
	/// </summary>
	public int SortCategories(int a, int b)
	{
		return
			categorySettings.List.FindIndex((ItemCategorySettings c) => c.Category.Equals((ItemCategorySettings.ObjectCategories)a)).CompareTo(
			categorySettings.List.FindIndex((ItemCategorySettings c) => c.Category.Equals((ItemCategorySettings.ObjectCategories)b)));
	}
	#endregion
}
