/*
 * Models one purchasable patch of the world map: its saved unlock state, its scene objects and
 * structure plots, and the purchase, currency and rating floaters shown above it. HandleGameData
 * must run for every region before Build, because Build decides whether a region is unlockable by
 * checking if any neighbour is already unlocked. A locked region gets a clouds-and-shadow object,
 * and also a purchase floater when it borders an unlocked region. An unlocked region builds its
 * objects, plots and floaters. Static state shared by all regions counts the unlocked regions and
 * tracks the unlockable ones, so UnlockRegion can reprice the remaining candidates and make its
 * neighbours purchasable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using FyberPlugin;


/*------------------------
-----Built-In Classes-----
------------------------*/	
[Serializable]
public class WorldMapRegion : RENVEVIAClass
{
	#region Serialized Variables
	[SerializeField] [HideInInspector] private string id;
	[SerializeField] [HideInInspector] private string displayName = "Region Title";
	[SerializeField] [HideInInspector] private string description = "Buy this nice little patch of land and develop it!\nThen, you can design their interiors.";
	[SerializeField] [HideInInspector] private GameObject regionLockedObject;
	[SerializeField] [HideInInspector] private Vector3 position = Vector3.zero;
	[SerializeField] [HideInInspector] private Vector3 floaterOffset = new Vector3(0.0f, 2.0f, 0.0f);
	[HideInInspector] [SerializeField] private WorldMapObjectDropDownList regionObjects = new WorldMapObjectDropDownList();
	[SerializeField] [HideInInspector] private WorldMapStructurePlotDropDownList regionStructurePlots = new WorldMapStructurePlotDropDownList();
	[HideInInspector] [SerializeField] private string[] neighbourRegions;
	[HideInInspector] [SerializeField] private bool showShadow = true;
	#endregion
	
	
	#region Non-Serialized Variables
	/// <summary>
	/// Runtime copies of saved values; the IsUnlocked and UnlockedIndex setters keep them in step
	/// with the Data table.
	/// </summary>
	[NonSerialized] private bool isUnlocked;
	[NonSerialized] private int unlockedIndex;
	[NonSerialized] private GameObject lockedObject;
	[NonSerialized] private WorldMapPurchaseFloaterObject purchaseFloaterObject;
	[NonSerialized] private WorldMapCollectCurrencyFloaterObject collectCurrencyFloaterObject;
	[NonSerialized] private WorldMapRatingsFloaterObject ratingsFloaterObject;
	[NonSerialized] private int totalRating;
	/// <summary>
	/// True for a locked region with at least one unlocked neighbour; set in Build or UpdateRegion
	/// and cleared by UnlockRegion.
	/// </summary>
	private bool isUnlockable;
	[NonSerialized] private double purchasePrice;
	[NonSerialized] private double currencyToCollect;
	[NonSerialized] private List<WorldMapRegion> regionNeighbours = new List<WorldMapRegion>();
	[NonSerialized] private Transform objectHolder;
	[NonSerialized] private SceneObjects<string> sceneObjects = new SceneObjects<string>();
	[NonSerialized] private string targetPath;
	/// <summary>
	/// Floater prefabs are loaded from Resources on first use and then shared by every region.
	/// </summary>
	[NonSerialized] private static WorldMapPurchaseFloaterObject purchaseFloaterObjectResource;
	[NonSerialized] private static WorldMapCollectCurrencyFloaterObject collectCurrencyFloaterObjectResource;
	[NonSerialized] private static WorldMapRatingsFloaterObject ratingsFloaterObjectResource;
	#endregion	
	
	
	#region Static Variables
	/// <summary>
	/// Shared by all regions. It goes up once for each unlocked region loaded in HandleGameData and
	/// once per purchase, and it serves as both the price exponent and the next UnlockedIndex.
	/// </summary>
	private static int regionsUnlocked = 0;
	/// <summary>
	/// Locked regions that can be bought now; UnlockRegion reprices each of them after a purchase.
	/// </summary>
	private static List<WorldMapRegion> unlockableRegions = new List<WorldMapRegion>();
	#endregion
	
	
	
	
	/*---------------------------
	-------Public Functions-------
	---------------------------*/
	#region Properties
	public string Id { get { return id; } }
	
	public string DisplayName { get { return displayName; } }
	
	public string Description { get { return description; } }
	
	public WorldMapStructurePlotDropDownList RegionStructurePlots { get { return regionStructurePlots; } }
	
	public bool IsUnlocked
	{
		get { return isUnlocked; }
		// Writes through to Data and requests a world-map save, so loading through HandleGameData
		// also rewrites and saves these values.
		set 
		{ 
			isUnlocked = value;
			Data.Set("is_unlocked", value);
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
		}
	}
	
	/// <summary>
	/// Write-only; the stored index is passed to the structure plots in BuildRegion.
	/// </summary>
	public int UnlockedIndex { set
	{
		unlockedIndex = value;
		Data.Set("unlocked_index", value);
		GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
	} }
	
	public WorldMapCollectCurrencyFloaterObject CollectCurrencyFloaterObject { get { return collectCurrencyFloaterObject; } }
	
	public WorldMapRatingsFloaterObject RatingsFloaterObject { get { return ratingsFloaterObject; } }
	
	/// <summary>
	/// Gets total rating value for this region.
	/// </summary>
	/// <value>Total rating value for this region.</value>
	public int TotalRating { get { return totalRating; } }
	
	/// <summary>
	/// Sums the current quest rating of each unlocked plot, so unlocked plots rated 2, 4 and 5 give
	/// 11; locked plots add nothing.
	/// </summary>
	public void UpdateTotalRating()
	{
		totalRating = 0;
		List<WorldMapStructurePlot> activeStructurePlots = regionStructurePlots.List.FindAll(p => p.IsUnlocked);
		activeStructurePlots.HandleAction((p) =>
		{ totalRating += p.Interior.CurrentQuest.RatingsData.CurrentRating; });
	}
	
	/// <summary>
	/// Gets current region state. States are IsLocked, IsPurchasable, IsUnlocked.
	/// </summary>
	/// <value>Current region state.</value>
	public RegionStates CurrentRegionState
	{
		get
		{
			// Unlocked takes precedence over purchasable, and an unlockable region whose gem price
			// the player cannot afford reports IsLocked.
			if(isUnlocked) { return RegionStates.IsUnlocked; }
			else if(IsPurchasable) { return RegionStates.IsPurchasable; }
			else { return RegionStates.IsLocked; }
		}
	}
	
	/// <summary>
	/// Returns true if region can be unlocked.
	/// </summary>
	/// <value>True if unlockable.</value>
	public bool IsUnlockable { get { return isUnlockable; } }
	
	/// <summary>
	/// Returns true if region is at unlock state and has required currency balance.
	/// </summary>
	/// <value>True if purchasable.</value>
	public bool IsPurchasable { get { return IsUnlockable && PlayerManager.Instance.Currencies.IsTransactionHandlable(PlayerCurrency.CurrencyTypes.Gems, purchasePrice, false); } }
	
	public double PurchasePrice { get { return purchasePrice; } }
	
	public double CurrencyToCollect { get { return currencyToCollect; } }
	
	public static WorldMapPurchaseFloaterObject PurchaseFloaterObjectResource
	{
		get
		{
			if(purchaseFloaterObjectResource.IsNullOrEmpty())
			{ purchaseFloaterObjectResource = Resources.Load<WorldMapPurchaseFloaterObject>("Prefabs/Objects/FloaterObjects/WorldMapPurchaseFloaterObject"); }
			return purchaseFloaterObjectResource;
		}
	}
	
	public static WorldMapCollectCurrencyFloaterObject CollectCurrencyFloaterObjectResource
	{
		get
		{
			if(collectCurrencyFloaterObjectResource.IsNullOrEmpty())
			{ collectCurrencyFloaterObjectResource = Resources.Load<WorldMapCollectCurrencyFloaterObject>("Prefabs/Objects/FloaterObjects/WorldMapCollectCurrencyFloaterObject"); }
			return collectCurrencyFloaterObjectResource;
		}
	}
	
	public static WorldMapRatingsFloaterObject RatingsFloaterObjectResource
	{
		get
		{
			if(ratingsFloaterObjectResource.IsNullOrEmpty())
			{ ratingsFloaterObjectResource = Resources.Load<WorldMapRatingsFloaterObject>("Prefabs/Objects/FloaterObjects/WorldMapRatingsFloaterObject"); }
			return ratingsFloaterObjectResource;
		}
	}

	
	Hashtable data;
	public Hashtable Data
	{
		get
		{
			// Filled with defaults (locked, index 0) plus the plots' data on first use; an empty
			// table is also replaced this way.
			if(data.IsNullOrEmpty())
			{
				data = new Hashtable();
				data.Set("is_unlocked", false);
				data.Set("unlocked_index", 0);
				data.Set("structure_plots_data", regionStructurePlots.StructurePlotData);
			}
			return data;
		}
	}
	
	#region Game Data Functions
	public void HandleGameData(Hashtable regionData)
	{
		// A missing entry only logs an error, and the region keeps its default locked state.
		if(regionData.IsNullOrEmpty())
		{
			RENVEVIATools.LogError("[WorldMapRegion] HandleGameData: GameData with id={0} not found", false, new object[] { id });
			return;
		}
		
		IsUnlocked = regionData.Get("is_unlocked").ToBool();
		UnlockedIndex = regionData.Get("unlocked_index").ToInt();
		
		// Adds each loaded unlocked region to the shared counter, which later sets purchase prices
		// and unlock indices.
		if(isUnlocked) { regionsUnlocked++; }
		
		regionStructurePlots.HandleGameData(regionData.GetHashtable("structure_plots_data"));
	}

	public void NewGameData()
	{ regionStructurePlots.NewGameData(); }
	#endregion
	#endregion
	
	
	
	#region Build Functions
	public void Build(Transform objectHolder, string parentPath, List<WorldMapRegion> regions)
	{
		// A region without an id builds nothing, not even its holder.
		if(string.IsNullOrEmpty(id)) { return; }
		
		targetPath = string.Format("{0}/{1}", parentPath, id);
		
		CreateObjectHolder(objectHolder, targetPath);

		foreach(string neighbourRegion in neighbourRegions)
		{
			WorldMapRegion hitRegion = regions.Find(r => r.Id.Equals(neighbourRegion));
			
			if(hitRegion.Exists())
			{
				regionNeighbours.Add(hitRegion);
				// When this region is unlocked, each locked neighbour gets fresh plot data through
				// NewGameData.
				if(isUnlocked && !hitRegion.IsUnlocked) { hitRegion.NewGameData(); }
			}
		}
		
		if(!isUnlocked)
		{
			// This reads the neighbours' loaded isUnlocked values, so their HandleGameData must
			// already have run.
			isUnlockable  = regionNeighbours.Find(r => r.isUnlocked) != null;
			if(isUnlockable)
			{
				CreatePurchaseFloater();
				unlockableRegions.SafelyAdd(this);
			}
			// The shadow is always shown, with HD clouds for an unlockable region and SD clouds
			// otherwise; for example, an unlockable region passes ShadowObject|CloudsHD = 5.
			if(regionLockedObject.Exists()) { CreateRegionLockedObject(LockedRegionObjectChilds.ShadowObject | (isUnlockable ? LockedRegionObjectChilds.CloudsHD : LockedRegionObjectChilds.CloudsSD)); }
		}
		else
		{ BuildRegion(); }
		UpdateTotalRating();
	}
	
	/// <summary>
	/// Needs the objectHolder and targetPath set up by Build; the plots also receive unlockedIndex.
	/// </summary>
	public void BuildRegion()
	{
		regionObjects.Build(objectHolder, targetPath);
		
		regionStructurePlots.Build(objectHolder, targetPath, unlockedIndex, this);

		CreateCollectCurrencyFloater();
		CreateRatingsFloater();
	}
	
	private void CreateObjectHolder(Transform targetParent, string targetPath, bool handleTransformSettingsUpdate = false)
	{
		GameObject sceneObject = GameObject.Find(targetPath);
		
		if(sceneObject.Exists()) { UnityEngine.Object.DestroyImmediate(sceneObject); }
		
		objectHolder = new GameObject(id).transform;
		objectHolder.parent = targetParent;
		objectHolder.ResetLocal();
		
		// The world position is set after ResetLocal, so the holder sits at the region's position
		// whatever its parent is.
		objectHolder.transform.position = position;
	}
	
	public void CreatePurchaseFloater()
	{
		// While a purchase floater exists, further calls do nothing.
		if(purchaseFloaterObject.Exists()) { return; }
		WorldMapView worldMapView = UIManager.Instance.Get<WorldMapView>();
		purchaseFloaterObject = worldMapView.InstantiateUIObject<WorldMapPurchaseFloaterObject>(PurchaseFloaterObjectResource, worldMapView.transform, "PurchaseFloaterObject", (o) =>
		{
			// The floater is placed at position plus floaterOffset, two units up by default, and
			// gets HandleRegion as its action and IsPurchasable as a condition it can query.
			o.Initialize(position + floaterOffset, WorldMapManager.Instance.WorldMapCameraHandler, UIManager.Instance.GetCamera<WorldMapView>(),
				() => HandleRegion(),
				() => IsPurchasable,
				WorldMapView.WorldMapFloaterTypes.WorldMapRegionPurchaseFloater);
		});
		worldMapView.AddFloaterObject(purchaseFloaterObject);
		// The price is set only after the floater is assigned, so UpdateAmount can show it.
		UpdatePrice();
	}
	
	public void UpdatePrice()
	{
		// The price grows geometrically with the number of unlocked regions and is rounded: a
		// first price of 100 and a multiplier of 1.5 with two regions unlocked give 100 × 1.5² =
		// 225.
		purchasePrice = Math.Round(BuildProfile.Instance.CastawayHomeSettings.FirstRegionPrice * Math.Pow(BuildProfile.Instance.CastawayHomeSettings.NextRegionPricePercentage, regionsUnlocked));
		if(purchaseFloaterObject.Exists())
		{ purchaseFloaterObject.UpdateAmount(purchasePrice); }
	}
	
	public void CreateCollectCurrencyFloater()
	{
		if(collectCurrencyFloaterObject.Exists()) { return; }
		WorldMapView worldMapView = UIManager.Instance.Get<WorldMapView>();
		collectCurrencyFloaterObject = worldMapView.InstantiateUIObject<WorldMapCollectCurrencyFloaterObject>(CollectCurrencyFloaterObjectResource, worldMapView.transform, "CollectCurrencyFloaterObject", (o) =>
		{
			o.Initialize(position + floaterOffset, WorldMapManager.Instance.WorldMapCameraHandler, UIManager.Instance.GetCamera<WorldMapView>(),
				() => CollectCurrency(),
				WorldMapView.WorldMapFloaterTypes.WorldMapRegionCollectCurrencyFloater,
				WorldMapCollectCurrencyFloaterObject.RefreshModes.Automatic);
		});
		worldMapView.AddFloaterObject(collectCurrencyFloaterObject);
		UpdateCurrencyToCollect();
	}
	
	public void UpdateCurrencyToCollect()
	{
		// Only unlocked plots with a positive pending amount count, and the total is summed again
		// from zero on each call.
		List<WorldMapStructurePlot> collectablePlots = regionStructurePlots.List.FindAll(p => p.IsUnlocked && p.CurrencyToCollect.IsPositive());
		currencyToCollect = 0;
		collectablePlots.HandleAction((p) => currencyToCollect += p.CurrencyToCollect);
		if(collectCurrencyFloaterObject.Exists())
		{ collectCurrencyFloaterObject.UpdateAmount(currencyToCollect); }
	}
	
	public void CreateRatingsFloater()
	{
		if(ratingsFloaterObject.Exists()) { return; }
		WorldMapView worldMapView = UIManager.Instance.Get<WorldMapView>();
		ratingsFloaterObject = worldMapView.InstantiateUIObject<WorldMapRatingsFloaterObject>(RatingsFloaterObjectResource, worldMapView.transform, "RatingsFloaterObject", (o) =>
		{
			o.Initialize(position + floaterOffset, WorldMapManager.Instance.WorldMapCameraHandler, UIManager.Instance.GetCamera<WorldMapView>(),
				WorldMapView.WorldMapFloaterTypes.WorldMapRegionRatingFloater,
				() =>TotalRating, () => UpdateTotalRating());
		});
		worldMapView.AddFloaterObject(ratingsFloaterObject);
		UpdateCurrencyToCollect();
	}
	
	/// <summary>
	/// Handle region depending on current state.
	/// </summary>
	public void HandleRegion()
	{
		// Only a purchasable region reacts, by opening the buy popup for this region; clicks on
		// locked or unlocked regions are ignored.
		switch(CurrentRegionState)
		{
			case RegionStates.IsLocked:
				break;
			case RegionStates.IsPurchasable:
				UIManager.Instance.Set<BuyRegionPopup>();
				UIManager.Instance.HandleAction<BuyRegionPopup>(p => p.UpdateRegion(this));
				break;
			case RegionStates.IsUnlocked:
				break;
		}
	}
	
	/// <summary>
	/// Updates region if it's neighbour just have been unlocked.
	/// </summary>
	public void UpdateRegion()
	{
		NewGameData();

		// Runs only while the region is still locked and not yet unlockable, so a second unlocked
		// neighbour changes nothing. It switches to HD clouds and adds the purchase floater.
		if(!isUnlocked && !isUnlockable)
		{
			if(lockedObject.Exists()) { UpdateRegionLockedObject(LockedRegionObjectChilds.ShadowObject | LockedRegionObjectChilds.CloudsHD); }
			isUnlockable = true;
			unlockableRegions.SafelyAdd(this);
			CreatePurchaseFloater();
		}
	}
	
	/// <summary>
	/// Unlocks region and updates price for other unlockable regions. Used at purchase.
	/// </summary>
	public void UnlockRegion(bool handleNewGame = false)
	{
		IsUnlocked = true;
		// The count is read before it is incremented: with two regions already unlocked, this one
		// gets index 2 and the count becomes 3.
		UnlockedIndex = regionsUnlocked;
		regionsUnlocked++;
		isUnlockable = false;
		// This region is removed before repricing, so only the remaining candidates are updated,
		// each using the new count.
		unlockableRegions.SafelyRemove(this);
		unlockableRegions.HandleAction((r) => r.UpdatePrice());
		// Prebuilt plots are unlocked in both paths; with handleNewGame set, the neighbours, scene
		// objects and floaters are left untouched.
		regionStructurePlots.List.HandleAction(p => p.IsPrebuild, (p) => p.UnlockStructurePlot(handleNewGame));
		if(!handleNewGame)
		{
			regionNeighbours.HandleAction((n) => n.UpdateRegion());
			BuildRegion();
			// Removes the locked object, then unregisters the purchase floater from the world map
			// view before destroying it.
			sceneObjects.DestroyObject("RegionLockedObject");
			lockedObject = null;
			if(purchaseFloaterObject.Exists())
			{
				UIManager.Instance.HandleAction<WorldMapView>((v) => v.RemoveFloaterObject(purchaseFloaterObject));
				UnityEngine.Object.DestroyImmediate(purchaseFloaterObject.gameObject);
				purchaseFloaterObject = null;
			}
		}
	}
	
	/// <summary>
	/// Collects currency to player balance.
	/// </summary>
	public void CollectCurrency()
	{
		// Nothing happens unless UpdateCurrencyToCollect last found a positive amount.
		if(!currencyToCollect.IsPositive()) { return; }
		
		string formatedValue = currencyToCollect.FormatAmount("{0}");
		// Passes a click to the floater of each plot that has currency to collect.
		regionStructurePlots.List.HandleAction(p => p.IsUnlocked && p.CurrencyToCollect.IsPositive(), (p) => p.CollectCurrencyFloaterObject.HandleRegionClick());
		
		// Without an active power-up, a queued message shows the collected amount; with one, the
		// existing message is updated with the boost total instead.
		if(RatingsData.ActivePowerUp.IsNullOrEmpty())
		{ UIManager.Instance.Get<NotificationMessageBar>().SetMessageWithQueueId ("RATING_CURRENCY_COLLECTED", "RATING_CURRENCY", new object[] {formatedValue}); }

		if(RatingsData.ActivePowerUp.Exists())
		{ UIManager.Instance.Get<NotificationMessageBar>().UpdateMessageData(new object[]{RatingsData.EarnedGemsDuringBoostTotal.FormatAmount("{0}")}); }
	}
	#endregion
	
	
	
	#region Region Locked Functions
	/// <summary>
	/// Bit flags whose names must match the names of child objects in the locked-object prefab.
	/// </summary>
	[Flags] public enum LockedRegionObjectChilds
	{ CloudsHD = 1, CloudsSD = 2, ShadowObject = 4 }
	
	public enum RegionStates
	{ IsLocked = 0, IsPurchasable = 1, IsUnlocked = 2 }
	
	/// <summary>
	/// Creates the region locked object.
	/// </summary>
	/// <param name="activeChilds">Child objects to be enabled at creation.</param>
	public void CreateRegionLockedObject(LockedRegionObjectChilds activeChilds)
	{
		lockedObject = sceneObjects.CreateObject("RegionLockedObject", regionLockedObject, objectHolder, Vector3.zero);
		UpdateRegionLockedObject(activeChilds);
	}
	
	/// <summary>
	/// Updates the region locked object childs.
	/// </summary>
	/// <param name="activeChilds">Child objects to be enabled.</param>
	public void UpdateRegionLockedObject(LockedRegionObjectChilds activeChilds)
	{
		// Every flag value is visited and the child with the same name is shown or hidden;
		// ShadowObject|CloudsHD (5) shows CloudsHD and ShadowObject and hides CloudsSD. Each named
		// child must exist.
		foreach(LockedRegionObjectChilds childEnum in Enum.GetValues(typeof(LockedRegionObjectChilds)))
		{ lockedObject.transform.FindChild(childEnum.ToString()).gameObject.SetActive(activeChilds.HasFlag(childEnum)); }
	}
	#endregion
	
	
	
	#region Destroy
	/// <summary>
	/// Tears down the region objects and plots first, then this region's own scene objects, and
	/// finally the holder.
	/// </summary>
	public void Destroy()
	{
		regionObjects.Destroy();
		regionStructurePlots.Destroy();
		
		sceneObjects.Destroy();
		if(objectHolder.Exists()) { UnityEngine.Object.Destroy(objectHolder.gameObject); }
	}
	#endregion
}
