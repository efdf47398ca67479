using System;
using UnityEngine;

/// <summary>
/// Castaway Home settings of the build profile: world map mode, sidebar, currencies, test switches,
/// settings tab columns, rating defaults, prices and floater offsets.
/// </summary>
[Serializable]
public class CastawayHomeSettings : RENVEVIAClass
{
	#region Fields
	[SerializeField, Tooltip("Mode of the world map")]
	private WorldMapModes worldMapMode = WorldMapModes.WorldMapRegionsMode;
	[SerializeField, Tooltip("Tabs shown in the sidebar")]
	private SidebarMenu.SidebarTabs sidebarTabs = SidebarMenu.SidebarTabs.LevelSelectTab | SidebarMenu.SidebarTabs.InventoryTab | SidebarMenu.SidebarTabs.StoreTab | SidebarMenu.SidebarTabs.SettingsTab | SidebarMenu.SidebarTabs.WorldMapTab;
	[SerializeField, Tooltip("Tab opened on start")]
	private SidebarMenu.SidebarTabs startTab = SidebarMenu.SidebarTabs.WorldMapTab;
	[SerializeField, Tooltip("Currencies of the player with their start and maximum amounts")]
	private PlayerCurrencyDropDownList currencies = new PlayerCurrencyDropDownList();
	[SerializeField, Tooltip("Number of levels per day (daily levels mode)")]
	private int levelsPerDay = 3;

	[SerializeField, Tooltip("Are all items unlocked")]
	private bool allItemsUnlocked = false;
	[SerializeField, Tooltip("Are all booster packs purchased")]
	private bool allBoosterPacksPurchased = false;
	[SerializeField, Tooltip("Number of booster packs purchased when all booster packs are purchased")]
	private int numberOfBoosterPacksPurchased = 1;

	[SerializeField, Tooltip("Contents of the left column of the settings tab")]
	private SettingsContentData.ContentTypes leftColumnSettings = SettingsContentData.ContentTypes.Audio | SettingsContentData.ContentTypes.Language;
	[SerializeField, Tooltip("Contents of the right column of the settings tab")]
	private SettingsContentData.ContentTypes rightColumnSettings = SettingsContentData.ContentTypes.Purchases | SettingsContentData.ContentTypes.Links;

	[SerializeField, Tooltip("Time (in s) it takes to refresh the gems earned")]
	private float defaultRefreshTime = 10f;
	[SerializeField, Tooltip("% of the rating converted to gems")]
	private float defaultGemsConversionPercentage = 0.75f;
	[SerializeField, Tooltip("Rating multiplier of synergies")]
	private float defaultSynergyPercentage = 1.5f;
	[SerializeField, Tooltip("Number of equal objects before the repetition penalty")]
	private int defaultRepetitionLimit = 5;
	[SerializeField, Tooltip("Rating multiplier of repeated objects")]
	private float defaultRepetitionPercentage = 0.75f;
	[SerializeField, Tooltip("Rating required for the rating reward")]
	private int defaultRequiredRating = 500;
	[SerializeField, Tooltip("Maximum time (in min) of gems earned while offline")]
	private float maxOfflineBonusTime = 240f;

	[SerializeField, Tooltip("Price of the first region")]
	private double firstRegionPrice = 100;
	[SerializeField, Tooltip("Price factor of each next region")]
	private double nextRegionPricePercentage = 1.5;
	[SerializeField, Tooltip("Price of the first house as part of its region's price")]
	private double firstHousePricePercentage = 0.5;
	[SerializeField, Tooltip("Price factor of each next house in a region")]
	private double nextHousePricePercentage = 1.25;

	[SerializeField, Tooltip("Floater position offset of plot objects")]
	private Vector3 defaultPlotObjectFloaterPositionOffset = new Vector3(0, 0.1f, 0);
	[SerializeField, Tooltip("Floater position offset of plot construction objects")]
	private Vector3 defaultPlotConstructionObjectFloaterPositionOffset = new Vector3(0, 1, 0);
	[SerializeField, Tooltip("Floater position offset of structure plot objects")]
	private Vector3 defaultStructurePlotObjectFloaterPositionOffset = new Vector3(0, 1.25f, 0);
	#endregion

	#region Properties
	/// <summary>
	/// Gets the mode of the world map.
	/// </summary>
	public WorldMapModes WorldMapMode { get { return worldMapMode; } }
	/// <summary>
	/// Gets the tabs shown in the sidebar.
	/// </summary>
	public SidebarMenu.SidebarTabs SidebarTabs { get { return sidebarTabs; } }
	/// <summary>
	/// Gets the tab opened on start.
	/// </summary>
	public SidebarMenu.SidebarTabs StartTab { get { return startTab; } }
	/// <summary>
	/// Gets the currencies of the player.
	/// </summary>
	public PlayerCurrencyDropDownList Currencies { get { return currencies; } }
	/// <summary>
	/// Gets the number of levels per day.
	/// </summary>
	public int LevelsPerDay { get { return levelsPerDay; } }
	/// <summary>
	/// Gets a value indicating whether all items are unlocked.
	/// </summary>
	public bool AllItemsUnlocked { get { return allItemsUnlocked; } }
	/// <summary>
	/// Gets a value indicating whether all booster packs are purchased.
	/// </summary>
	public bool AllBoosterPacksPurchased { get { return allBoosterPacksPurchased; } }
	/// <summary>
	/// Gets the number of booster packs purchased when all booster packs are purchased.
	/// </summary>
	public int NumberOfBoosterPacksPurchased { get { return numberOfBoosterPacksPurchased; } }
	/// <summary>
	/// Gets the contents of the left column of the settings tab.
	/// </summary>
	public SettingsContentData.ContentTypes LeftColumnSettings { get { return leftColumnSettings; } }
	/// <summary>
	/// Gets the contents of the right column of the settings tab.
	/// </summary>
	public SettingsContentData.ContentTypes RightColumnSettings { get { return rightColumnSettings; } }
	/// <summary>
	/// Gets the default time (in s) it takes to refresh the gems earned.
	/// </summary>
	public float DefaultRefreshTime { get { return defaultRefreshTime; } }
	/// <summary>
	/// Gets the default % of the rating converted to gems.
	/// </summary>
	public float DefaultGemsConversionPercentage { get { return defaultGemsConversionPercentage; } }
	/// <summary>
	/// Gets the default rating multiplier of synergies.
	/// </summary>
	public float DefaultSynergyPercentage { get { return defaultSynergyPercentage; } }
	/// <summary>
	/// Gets the default number of equal objects before the repetition penalty.
	/// </summary>
	public int DefaultRepetitionLimit { get { return defaultRepetitionLimit; } }
	/// <summary>
	/// Gets the default rating multiplier of repeated objects.
	/// </summary>
	public float DefaultRepetitionPercentage { get { return defaultRepetitionPercentage; } }
	/// <summary>
	/// Gets the default rating required for the rating reward.
	/// </summary>
	public int DefaultRequiredRating { get { return defaultRequiredRating; } }
	/// <summary>
	/// Gets the maximum time (in min) of gems earned while offline.
	/// </summary>
	public float MaxOfflineBonusTime { get { return maxOfflineBonusTime; } }
	/// <summary>
	/// Gets the price of the first region.
	/// </summary>
	public double FirstRegionPrice { get { return firstRegionPrice; } }
	/// <summary>
	/// Gets the price factor of each next region.
	/// </summary>
	public double NextRegionPricePercentage { get { return nextRegionPricePercentage; } }
	/// <summary>
	/// Gets the price of the first house as part of its region's price.
	/// </summary>
	public double FirstHousePricePercentage { get { return firstHousePricePercentage; } }
	/// <summary>
	/// Gets the price factor of each next house in a region.
	/// </summary>
	public double NextHousePricePercentage { get { return nextHousePricePercentage; } }
	/// <summary>
	/// Gets the default floater position offset of plot objects.
	/// </summary>
	public Vector3 DefaultPlotObjectFloaterPositionOffset { get { return defaultPlotObjectFloaterPositionOffset; } }
	/// <summary>
	/// Gets the default floater position offset of plot construction objects.
	/// </summary>
	public Vector3 DefaultPlotConstructionObjectFloaterPositionOffset { get { return defaultPlotConstructionObjectFloaterPositionOffset; } }
	/// <summary>
	/// Gets the default floater position offset of structure plot objects.
	/// </summary>
	public Vector3 DefaultStructurePlotObjectFloaterPositionOffset { get { return defaultStructurePlotObjectFloaterPositionOffset; } }
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// Modes of the world map.
	/// </summary>
	public enum WorldMapModes
	{
		AllLevelsMode,
		DailyLevelsMode,
		WorldMapRegionsMode
	}
	#endregion
}
