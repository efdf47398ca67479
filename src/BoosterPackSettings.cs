using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable]
public class BoosterPackSettings : RENVEVIAClass
{
	#region Enums
	public enum BoosterPackFilterTypes
	{
		None,
		SpecificSettings
	}
	#endregion

	#region Enums
	public enum BoosterPackTypes
	{
		SpecificTheme,
		SpecificCategory
	}
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private string id;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private bool isEnabled = true;
	[SerializeField]
	[HideInInspector]
	private string displayName;
	[HideInInspector]
	[SerializeField]
	private string description;
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private BoosterPackTierDropDownList boosterPackTiers = new BoosterPackTierDropDownList();
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private string boosterPackPresetId = string.Empty;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private string itemPreviewId = string.Empty;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private BoosterPackFilterTypes boosterPackFilterType = BoosterPackFilterTypes.None;
	[SerializeField]
	[HideInInspector]
	private BoosterPackTypes boosterPackType = BoosterPackTypes.SpecificTheme;
	[HideInInspector]
	[SerializeField]
	private ItemCategorySettings.ObjectCategories itemCategory = ItemCategorySettings.ObjectCategories.Unsorted;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private ThemeEvent.Themes theme;
	[SerializeField]
	[HideInInspector]
	private bool useThemeCalendarDateOnly = false;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private RENVEVIACalendarEvent calendarEvent = new RENVEVIACalendarEvent();
	[HideInInspector]
	[SerializeField]
	private bool hasCalendarEvent = false;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private BoosterPackCardDropDownList boosterPackCards = new BoosterPackCardDropDownList();
	#endregion

	#region Variables
	[NonSerialized]
	private int currentAmount = 0;
	#endregion
	private static Hashtable unopenedBoosterPacks = new Hashtable();
	private Hashtable data;

	#region Properties
	public string Id { get { return id; } }
	public bool IsEnabled { get { return isEnabled; } }
	public string DisplayName { get { return displayName; } }
	public string Description { get { return description; } }
	public BoosterPackTierDropDownList BoosterPackTiers { get { return boosterPackTiers; } }
	public string ItemPreviewId { get { return itemPreviewId; } }
	public BoosterPackFilterTypes BoosterPackFilterType { get { return boosterPackFilterType; } }
	public BoosterPackTypes BoosterPackType { get { return boosterPackType; } }
	public ThemeEvent.Themes Theme { get { return theme; } }
	public BoosterPackPreset BoosterPackPreset { get { return BoosterPackManager.Instance.GetBoosterPackPreset(boosterPackPresetId); } }
	/// <summary>
	/// Gets the available rarities.
	/// </summary>
	/// <value>The available rarities.</value>
	public List<ItemRaritySettings.RaritySettings> AvailableRarities
	{
		get
		{
			List<ItemRaritySettings.RaritySettings> availableRarities = new List<ItemRaritySettings.RaritySettings>();
			foreach(BoosterPackCard boosterPackCard in boosterPackCards.List)
			{
				boosterPackCard.AvailableRarities.HandleAction(delegate(ItemRaritySettings.RaritySettings r)
				{
					availableRarities.SafelyAdd(r);
				});
			}

			availableRarities.Sort(SortRarities);
			return availableRarities;
		}
	}
	/// <summary>
	/// Gets the number of cards in this pack.
	/// </summary>
	/// <value>The number of cards.</value>
	public int NumberOfCards { get { return boosterPackCards.List.Count; } }
	/// <summary>
	/// Determines if is purchasable.
	/// </summary>
	/// <returns><c>true</c> if is purchasable; otherwise, <c>false</c>.</returns>
	public bool IsPurchasable { get { return isEnabled && boosterPackTiers.List.IsFilled(); } }
	/// <summary>
	/// Determines if is theme is enabled.
	/// </summary>
	/// <returns><c>true</c> if is theme is enabled; otherwise, <c>false</c>.</returns>
	public bool IsThemeEnabled { get { bool isSpecificTheme = boosterPackFilterType.Equals(BoosterPackFilterTypes.SpecificSettings) && boosterPackType.Equals(BoosterPackTypes.SpecificTheme); return isSpecificTheme ? ThemeEventManager.Instance.GetThemeEvent(theme).IsEnabled : true; } }
	/// <summary>
	/// Determines if the booster pack is an active event.
	/// </summary>
	/// <returns><c>true</c> if is active; otherwise, <c>false</c>.</returns>
	public bool IsActive { get { bool isSpecificTheme = boosterPackFilterType.Equals(BoosterPackFilterTypes.SpecificSettings) && boosterPackType.Equals(BoosterPackTypes.SpecificTheme); return isSpecificTheme ? ThemeEventManager.Instance.GetThemeEvent(theme).IsActive() : hasCalendarEvent ? calendarEvent.IsActive() : true; } }
	/// <summary>
	/// Gets the current amount.
	/// </summary>
	/// <value>The current amount.</value>
	public int CurrentAmount
	{
		get
		{
			return currentAmount;
		}
		set
		{
			currentAmount = value;
			Data.Set("current_amount", currentAmount);
			
			GameData.SaveGameData(GameData.GameDataTypes.PlayerData);
		}
	}
	public static Hashtable UnopenedBoosterPacks { get { return unopenedBoosterPacks; } }
	public Hashtable Data { get { if(data.IsNullOrEmpty()) { data = new Hashtable(); data.Set("current_amount", 0); } return data; } }
	#endregion

	#region Methods
	public static void HandleGameData(Hashtable boosterPacks)
	{
		if(boosterPacks.IsNullOrEmpty()) return;
		foreach(DictionaryEntry entry in boosterPacks)
		{
			BoosterPackSettings boosterPack = BoosterPackManager.Instance.GetBoosterPack(entry.Key.ToString());
			if(boosterPack.IsNullOrEmpty()) continue;
			unopenedBoosterPacks.Set(boosterPack.id, boosterPack.Data);
			boosterPack.CurrentAmount = entry.Value.ToHashtable().Get("current_amount").ToInt();
		}
	}

	public void AddObject(int addedAmount = 1)
	{
		unopenedBoosterPacks.Set(id, Data);
		CurrentAmount += addedAmount;

		if(UIManager.Instance.Exists())
		{
			UIManager.Instance.HandleAction<SidebarMenu>(delegate(SidebarMenu s)
			{
				s.SetExclamationMark(SidebarMenu.SidebarTabs.StoreTab, false);
			});
		}
	}

	public void RemoveObject()
	{
		--CurrentAmount;
        
		if(currentAmount.IsNeutral())
		{
			unopenedBoosterPacks.SafelyRemove(id);
			data = null;
		}
	}

	public List<ItemObjectSettings> OpenPack()
	{
		List<ResourceData> allResources = ResourceManager.Instance.GetObjects(EntityObject.ObjectTypes.Item).FindAll(r => r.IsActive);
		List<ItemObjectSettings> newItems = new List<ItemObjectSettings>();
		foreach(BoosterPackCard boosterPackCard in boosterPackCards.List)
		{
			ItemObjectSettings randomCard = boosterPackCard.GetRandomCard(boosterPackFilterType, boosterPackType, theme, useThemeCalendarDateOnly, itemCategory, allResources);
			if(randomCard.Exists())
			{
				newItems.Add(randomCard);
				randomCard.AddObject();
			}
		}

		if(ItemObjectSettings.NewItemCategories.IsFilled())
		{
			UIManager.Instance.HandleAction<SidebarMenu>(delegate(SidebarMenu s)
			{
				s.SetExclamationMark(SidebarMenu.SidebarTabs.InventoryTab, false);
			});
		}

		RemoveObject();
		AnalyticsManager.Instance.SubmitDesignEvent(string.Format("boosterPacks:openPack:{0}", id));

		return newItems;
	}

	private int SortRarities(ItemRaritySettings.RaritySettings a, ItemRaritySettings.RaritySettings b)
	{
		return a.CompareTo(b);
	}
	#endregion
}
