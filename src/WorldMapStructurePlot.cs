using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class WorldMapStructurePlot : RENVEVIAClass
{
	#region VARIABLES

	[SerializeField, HideInInspector, Tooltip("Identifier of the WorldMapStructurePlot")]
	string id;

	[Tooltip("Is the structure prebuild")]
	[SerializeField, HideInInspector]
	bool isPrebuild;

	[SerializeField, HideInInspector]
	Vector3 plotObjectFloaterPositionOffset = new Vector3(0, 0.1f, 0);

	[SerializeField, HideInInspector, Tooltip("Plot object of the WorldMapStructurePlot")]
	GameObject plotObject;

	[SerializeField, HideInInspector]
	Vector3 plotConstructionObjectFloaterPositionOffset = new Vector3(0, 1, 0);

	[Tooltip("Plot construction object of the WorldMapStructurePlot")]
	[SerializeField, HideInInspector]
	GameObject plotConstructionObject;

	[SerializeField, HideInInspector]
	Vector3 structurePlotObjectFloaterPositionOffset = new Vector3(0, 1.25f, 0);

	[SerializeField, HideInInspector]
	RENVEVIATools.VariableModes plotObjectFloaterPositionOffsetMode;

	[SerializeField, HideInInspector]
	RENVEVIATools.VariableModes plotConstructionObjectFloaterPositionOffsetMode;

	[SerializeField, HideInInspector]
	RENVEVIATools.VariableModes structurePlotObjectFloaterPositionOffsetMode;

	[SerializeField, HideInInspector, Tooltip("Type of the WorldMapStructurePlot")]
	PlotTypes plotType;

	[SerializeField, HideInInspector, Tooltip("Structure object of the WorldMapStructurePlot")]
	GameObject structureObject;

	[SerializeField, HideInInspector, Tooltip("Structure top object of the WorldMapStructurePlot")]
	GameObject structureTopObject;

	[Tooltip("Structure bottom object of the WorldMapStructurePlot")]
	[SerializeField, HideInInspector]
	GameObject structureBottomObject;

	[SerializeField, HideInInspector, Tooltip("Interior identifier of the WorldMapStructurePlot")]
	string structureInteriorId;

	[SerializeField, HideInInspector, Tooltip("Transform settings of the WorldMapStructurePlot")]
	WorldMapTransformSettings transformSettings = new WorldMapTransformSettings();

	[SerializeField, HideInInspector]
	bool showPreview = true;

	[NonSerialized]
	StructurePlotObject structurePlotObject;
	[NonSerialized]
	StructurePreset structurePreset;
	[NonSerialized]
	StructurePresetObject topObject;
	[NonSerialized]
	StructurePresetObject bottomObject;
	[NonSerialized]
	Interior interior;
	[NonSerialized]
	bool isUnlocked;
	[NonSerialized]
	SceneObjects<string> sceneObjects = new SceneObjects<string>();
	[NonSerialized]
	WorldMapPurchaseFloaterObject purchaseFloaterObject;
	[NonSerialized]
	WorldMapCollectCurrencyFloaterObject collectCurrencyFloaterObject;
	[NonSerialized]
	WorldMapRatingsFloaterObject ratingsFloaterObject;
	[NonSerialized]
	double purchasePrice;
	[NonSerialized]
	double currencyToCollect;
	[NonSerialized]
	WorldMapRegion worldMapRegion;
	[NonSerialized]
	Transform objectHolder;

	[NonSerialized]
	static List<StructurePreset> structurePresets;
	[NonSerialized]
	static WorldMapPurchaseFloaterObject purchaseFloaterObjectResource;
	[NonSerialized]
	static WorldMapCollectCurrencyFloaterObject collectCurrencyFloaterObjectResource;
	[NonSerialized]
	static WorldMapRatingsFloaterObject ratingsFloaterObjectResource;

	Hashtable data;

	#endregion

	#region PROPERTIES

	/// <summary>
	/// Gets the id of the WorldMapStructurePlot.
	/// </summary>
	/// <value>The id.</value>
	public string Id
	{
		get { return id; }
	}

	/// <summary>
	/// Returns true if the structure is prebuild, otherwise false.
	/// </summary>
	public bool IsPrebuild
	{
		get { return isPrebuild; }
	}

	/// <summary>
	/// Gets the object floater position offset of the structure.
	/// </summary>
	public Vector3 PlotObjectFloaterPositionOffset
	{
		// In Global mode, the build profile's default replaces the per-plot offset. Editing the
		// serialized value has no effect in that mode.
		get { return plotObjectFloaterPositionOffsetMode.Equals(RENVEVIATools.VariableModes.Global) ? BuildProfile.Instance.CastawayHomeSettings.DefaultPlotObjectFloaterPositionOffset : plotObjectFloaterPositionOffset; }
	}

	/// <summary>
	/// Gets the construction object floater position offset of the structure.
	/// </summary>
	public Vector3 PlotConstructionObjectFloaterPositionOffset
	{
		get { return plotConstructionObjectFloaterPositionOffsetMode.Equals(RENVEVIATools.VariableModes.Global) ? BuildProfile.Instance.CastawayHomeSettings.DefaultPlotConstructionObjectFloaterPositionOffset : plotConstructionObjectFloaterPositionOffset; }
	}

	/// <summary>
	/// Gets the structure plot object floater position offset of the structure.
	/// </summary>
	public Vector3 StructurePlotObjectFloaterPositionOffset
	{
		get { return structurePlotObjectFloaterPositionOffsetMode.Equals(RENVEVIATools.VariableModes.Global) ? BuildProfile.Instance.CastawayHomeSettings.DefaultStructurePlotObjectFloaterPositionOffset : structurePlotObjectFloaterPositionOffset; }
	}

	/// <summary>
	/// Sets the structure preset and saves its id in game data.
	/// </summary>
	/// <value>The structure preset.</value>
	public StructurePreset StructurePreset
	{
		set
		{
			structurePreset = value;

			// Save id in game data
			Data.Set("structure_preset_id", structurePreset.Id);
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
		}
	}

	/// <summary>
	/// Sets the top object and saves its id in game data.
	/// </summary>
	/// <value>The top world object.</value>
	public StructurePresetObject TopObject
	{
		set
		{
			topObject = value;

			// Save id in game data
			Data.Set("top_object_id", topObject.Id);
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
		}
	}

	/// <summary>
	/// Sets the bottom object and saves its id in game data.
	/// </summary>
	/// <value>The bottom world object.</value>
	public StructurePresetObject BottomObject
	{
		set
		{
			bottomObject = value;

			// Save id in game data
			Data.Set("bottom_object_id", bottomObject.Id);
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
		}
	}

	/// <summary>
	/// Gets the interior. Set an interior with its id and save them in game data.
	/// </summary>
	/// <value>The interior.</value>
	public Interior Interior
	{
		get { return interior; }
		set
		{
			interior = value;

			// Save id and data in game data
			interior.StructurePlot = this;
			Data.Set("interior_id", interior.Id);
			Data.Set("interior_data", interior.Data);
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
		}
	}

	/// <summary>
	/// Gets or sets whether the structure plot is unlocked. Save it in game data.
	/// </summary>
	/// <value><c>true</c> if is unlocked; otherwise, <c>false</c>.</value>
	public bool IsUnlocked
	{
		get { return isUnlocked; }
		set
		{
			isUnlocked = value;

			// Save variable in game data
			Data.Set("is_unlocked", value);
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
		}
	}

	/// <summary>
	/// Gets the collect currency floater object.
	/// </summary>
	/// <value>The collect currency floater object.</value>
	public WorldMapCollectCurrencyFloaterObject CollectCurrencyFloaterObject
	{
		get { return collectCurrencyFloaterObject; }
	}

	/// <summary>
	/// Gets the current plot state.
	/// </summary>
	/// <value>The current plot state.</value>
	public PlotStates CurrentPlotState
	{
		get
		{
			// Order matters here. An unlocked plot always reports IsUnlocked, even if the player
			// could afford it. IsPurchasable reads the player's current gems, so a locked plot can
			// switch between IsLocked and IsPurchasable without any change to the plot.
			if (isUnlocked) return PlotStates.IsUnlocked;
			if (IsPurchasable) return PlotStates.IsPurchasable;
			return PlotStates.IsLocked;
		}
	}

	/// <summary>
	/// Gets a value indicating whether the structure plot is purchasable with own player gems amount.
	/// </summary>
	/// <value><c>true</c> if is purchasable; otherwise, <c>false</c>.</value>
	public bool IsPurchasable
	{
		get { return PlayerManager.Instance.Currencies.IsTransactionHandlable(PlayerCurrency.CurrencyTypes.Gems, purchasePrice, false); }
	}

	/// <summary>
	/// Gets the purchase price.
	/// </summary>
	/// <value>The purchase price.</value>
	public double PurchasePrice
	{
		get { return purchasePrice; }
	}

	/// <summary>
	/// Gets the currency to collect of the structure plot.
	/// </summary>
	/// <value>The currency to collect.</value>
	public double CurrencyToCollect
	{
		get { return currencyToCollect; }
	}

	/// <summary>
	/// Gets the structure object of the structure plot.
	/// </summary>
	/// <value>The structure object.</value>
	public GameObject StructureObject
	{
		get
		{
			switch (plotType)
			{
				case PlotTypes.DynamicStructure:
					// For dynamic plots, this needs structurePreset to be assigned first.
					// TopGameObject and BottomGameObject have the same rule for topObject and
					// bottomObject.
					return structurePreset.StructureObject;
				case PlotTypes.StaticStructure:
					return structureObject;
			}
			return null;
		}
	}

	/// <summary>
	/// Gets the top object of the structure plot.
	/// </summary>
	/// <value>The top object.</value>
	public GameObject TopGameObject
	{
		get
		{
			switch (plotType)
			{
				case PlotTypes.DynamicStructure:
					return topObject.PresetObject;
				case PlotTypes.StaticStructure:
					return structureTopObject;
			}
			return null;
		}
	}

	/// <summary>
	/// Gets the bottom object of the structure plot.
	/// </summary>
	/// <value>The bottom object.</value>
	public GameObject BottomGameObject
	{
		get
		{
			switch (plotType)
			{
				case PlotTypes.DynamicStructure:
					return bottomObject.PresetObject;
				case PlotTypes.StaticStructure:
					return structureBottomObject;
			}
			return null;
		}
	}

	/// <summary>
	/// Gets the world map region of the structure plot.
	/// </summary>
	/// <value>The world map region.</value>
	public WorldMapRegion WorldMapRegion
	{
		get { return worldMapRegion; }
	}

	/// <summary>
	/// Gets the structure presets.
	/// </summary>
	/// <value>The structure presets.</value>
	public static List<StructurePreset> StructurePresets
	{
		get
		{
			// The presets are reloaded from Resources whenever the cached list is null or empty.
			if (structurePresets.IsNullOrEmpty()) structurePresets = new List<StructurePreset>(Resources.LoadAll<StructurePreset>("Assets/StructurePresets"));
			return structurePresets;
		}
	}

	/// <summary>
	/// Gets the purchase floater object resource.
	/// </summary>
	/// <value>The purchase floater object resource.</value>
	public static WorldMapPurchaseFloaterObject PurchaseFloaterObjectResource
	{
		get
		{
			if (purchaseFloaterObjectResource.IsNullOrEmpty()) purchaseFloaterObjectResource = Resources.Load<WorldMapPurchaseFloaterObject>("Prefabs/Objects/FloaterObjects/WorldMapPurchaseFloaterObject");
			return purchaseFloaterObjectResource;
		}
	}

	/// <summary>
	/// Gets the collect currency floater object resource.
	/// </summary>
	/// <value>The collect currency floater object resource.</value>
	public static WorldMapCollectCurrencyFloaterObject CollectCurrencyFloaterObjectResource
	{
		get
		{
			if (collectCurrencyFloaterObjectResource.IsNullOrEmpty()) collectCurrencyFloaterObjectResource = Resources.Load<WorldMapCollectCurrencyFloaterObject>("Prefabs/Objects/FloaterObjects/WorldMapCollectCurrencyFloaterObject");
			return collectCurrencyFloaterObjectResource;
		}
	}

	/// <summary>
	/// Gets the ratings floater object resource.
	/// </summary>
	/// <value>The ratings floater object resource.</value>
	public static WorldMapRatingsFloaterObject RatingsFloaterObjectResource
	{
		get
		{
			if (ratingsFloaterObjectResource.IsNullOrEmpty()) ratingsFloaterObjectResource = Resources.Load<WorldMapRatingsFloaterObject>("Prefabs/Objects/FloaterObjects/WorldMapRatingsFloaterObject");
			return ratingsFloaterObjectResource;
		}
	}

	/// <summary>
	/// Gets a copy of a random interior.
	/// </summary>
	/// <value>The random interior.</value>
	public Interior RandomInterior
	{
		get { return WorldMapManager.Instance.AvailableWorldMapLevels.RandomEntry().Copy(); }
	}

	/// <summary>
	/// Gets the data. Data is lazy loaded.
	/// </summary>
	/// <value>The data.</value>
	public Hashtable Data
	{
		get
		{
			// An existing but empty Hashtable is also replaced with the defaults. Every property
			// setter writes through this getter, so the first set creates the default keys.
			if (data.IsNullOrEmpty())
			{
				data = new Hashtable();
				data.Set("is_unlocked", false);
				data.Set("structure_preset_id", string.Empty);
				data.Set("top_object_id", string.Empty);
				data.Set("bottom_object_id", string.Empty);
				data.Set("interior_id", string.Empty);
				data.Set("interior_data", null);
			}
			return data;
		}
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Handles the game data.
	/// </summary>
	/// <param name="structurePlotData">Structure plot data.</param>
	public void HandleGameData(Hashtable structurePlotData)
	{
		if (structurePlotData.IsNullOrEmpty())
		{
			RENVEVIATools.LogError("[WorldMapStructurePlot] HandleGameData: GameData with id={0} not found", false, id);
			return;
		}

		// Handle is unlocked
		IsUnlocked = structurePlotData.Get("is_unlocked").ToBool();

		switch (plotType)
		{
			case PlotTypes.DynamicStructure:

				// Retrieve structure preset from game data
				StructurePreset loadedStructurePreset = Resources.Load<StructurePreset>(string.Format("Assets/StructurePresets/{0}", structurePlotData.Get("structure_preset_id")));

				// A missing preset falls back to NewGameData. NewGameData returns at once if an
				// interior is already assigned.
				if (loadedStructurePreset.IsNullOrEmpty())
				{
					// Structure preset is null, generate new data
					RENVEVIATools.LogError("[WorldMapStructurePlot] HandleGameData: Preset with id={0} not found", false, structurePlotData.Get("structure_preset_id"));
					NewGameData();
				}
				else
				{
					StructurePreset = loadedStructurePreset;

					// Retrieve top and bottom object from game data
					StructurePresetObject loadedTopObject = structurePreset.TopObjects.List.Find(o => o.Id.Equals(structurePlotData.Get("top_object_id")));
					StructurePresetObject loadedBottomObject = structurePreset.BottomObjects.List.Find(o => o.Id.Equals(structurePlotData.Get("bottom_object_id")));
					// If a saved id does not match an object in the preset, a random entry is
					// chosen and then saved in place of the old id.
					TopObject = loadedTopObject != null ? loadedTopObject : structurePreset.TopObjects.List.RandomEntry();
					BottomObject = loadedBottomObject != null ? loadedBottomObject : structurePreset.BottomObjects.List.RandomEntry();

					// Retrieve interior from game data
					Interior loadedInterior = WorldMapManager.Instance.EnabledLevels.Find(i => i.Id.Equals(structurePlotData.Get("interior_id")));
					if (loadedInterior.Exists())
					{
						loadedInterior = loadedInterior.Copy();

						// Check for interior play state
						if (isUnlocked) loadedInterior.IsPlayable = true;

						loadedInterior.HandleGameData(structurePlotData.GetHashtable("interior_data"));
					}
					// Saved interior_data is applied only to an interior found by id. A random
					// fallback starts without saved data.
					Interior = loadedInterior != null ? loadedInterior : RandomInterior;
				}
				break;
			case PlotTypes.StaticStructure:

				// Retrieve interior from game data
				Interior loadedStaticInterior = WorldMapManager.Instance.EnabledLevels.Find(i => i.Id.Equals(structurePlotData.Get("interior_id")));
				if (loadedStaticInterior.Exists())
				{
					loadedStaticInterior = loadedStaticInterior.Copy();

					// Check for interior play state
					if (isUnlocked) loadedStaticInterior.IsPlayable = true;

					loadedStaticInterior.HandleGameData(structurePlotData.GetHashtable("interior_data"));
				}
				else
				{
					// Interior not set in game data, retrieve/search for static structure interior
					loadedStaticInterior = WorldMapManager.Instance.EnabledLevels.Find(i => i.Id.Equals(structureInteriorId));
					if (loadedStaticInterior.Exists()) loadedStaticInterior = loadedStaticInterior.Copy();
				}

				// Handle loaded interior or assign random one
				Interior = loadedStaticInterior != null ? loadedStaticInterior : RandomInterior;
				break;
		}

		// Ratings are registered only for unlocked plots. This needs interior and its CurrentQuest
		// to be set, which both branches above do through the Interior setter.
		if (isUnlocked)
		{
			interior.CurrentQuest.RatingsData.UpdateRating(interior, true);
			interior.CurrentQuest.RatingsData.Register();
			interior.CurrentQuest.RatingsData.WorldMapStructurePlot = this;
		}
	}

	/// <summary>
	/// Inits new game settings.
	/// </summary>
	public void NewGameData()
	{
		// A plot that already has an interior keeps all its current choices, so calling this more
		// than once does not reroll them.
		if (interior.Exists()) return;

		switch (plotType)
		{
			case PlotTypes.DynamicStructure:
				StructurePreset = StructurePresets.RandomEntry();
				TopObject = structurePreset.TopObjects.List.RandomEntry();
				BottomObject = structurePreset.BottomObjects.List.RandomEntry();
				Interior = RandomInterior;
				break;
			case PlotTypes.StaticStructure:
				Interior loadedStaticInterior = WorldMapManager.Instance.EnabledLevels.Find(i => i.Id.Equals(structureInteriorId));
				Interior = loadedStaticInterior.Exists() ? loadedStaticInterior.Copy() : RandomInterior;
				break;
		}
	}

	/// <summary>
	/// Builds the WorldMapStructurePlot.
	/// </summary>
	/// <param name="objectHolder">Parent object.</param>
	public void Build(Transform objectHolder, string parentPath, int regionUnlockedIndex, int structurePlotIndex, WorldMapRegion worldMapRegion)
	{
		// ObjectId is empty, skip
		if (string.IsNullOrEmpty(id)) return;

		this.worldMapRegion = worldMapRegion;

		string storeObjectHolderPath = string.Format("{0}/{1}", parentPath, id);

		// Create storeObjectHolder
		CreateObjectHolder(objectHolder, storeObjectHolderPath);

		// Prebuilt or unlocked plots get no plot or construction object and are built straight
		// away. Otherwise only the plot objects are shown until the plot is unlocked.
		bool isPlotState = isPrebuild || isUnlocked;

		// Create StoreObject
		structurePlotObject = StructurePlotObject.CreateObject(id, StructureObject, this.objectHolder, isPlotState ? null : plotObject, isPlotState ? null : plotConstructionObject, this);

		if (isPlotState) BuildObject();

		// Locked plots show only the purchase floater. Unlocked plots show the collect and ratings
		// floaters instead.
		if (!isUnlocked) CreatePurchaseFloater(regionUnlockedIndex, structurePlotIndex);
		else
		{
			CreateCollectCurrencyFloater();
			CreateRatingsFloater();
		}
	}

	void CreatePurchaseFloater(int regionUnlockedIndex, int structurePlotIndex)
	{
		WorldMapView worldMapView = UIManager.Instance.Get<WorldMapView>();

		// Create purchase floater
		this.purchaseFloaterObject = worldMapView.InstantiateUIObject(PurchaseFloaterObjectResource, worldMapView.transform, "PurchaseFloaterObject", purchaseFloaterObject =>
		{
			// Floaters are anchored to structurePlotObject, so Build must create it before any
			// floater is made.
			purchaseFloaterObject.Initialize(structurePlotObject.transform.position, WorldMapManager.Instance.WorldMapCameraHandler, UIManager.Instance.GetCamera<WorldMapView>(), () =>
			{
				// On clicked
				HandleStructurePlot();
			}, () =>
			{
				// On info requested
				return IsPurchasable;
			}, WorldMapView.WorldMapFloaterTypes.WorldMapStructurePlotPurchaseFloater, PlotObjectFloaterPositionOffset, PlotConstructionObjectFloaterPositionOffset);
		});
		purchaseFloaterObject.UpdateAmount(purchasePrice);
		worldMapView.AddFloaterObject(purchaseFloaterObject);

		// The amount shown above is whatever purchasePrice held before this call. This line
		// recomputes the price from the indices and pushes the new value to the floater.
		UpdatePrice(regionUnlockedIndex, structurePlotIndex);
	}

	public void UpdatePrice(int regionUnlockedIndex, int structurePlotIndex)
	{
		// Calculate price
		double price = BuildProfile.Instance.CastawayHomeSettings.FirstRegionPrice * Math.Pow(BuildProfile.Instance.CastawayHomeSettings.NextRegionPricePercentage, regionUnlockedIndex);
		// Price grows geometrically, first by region, then by plot within the region. With
		// FirstRegionPrice 100, NextRegionPricePercentage 1.5 and regionUnlockedIndex 2, price is
		// 100 * 1.5^2 = 225. With FirstHousePricePercentage 0.5, NextHousePricePercentage 1.2 and
		// structurePlotIndex 1, the result is 225 * 0.5 * 1.2 = 135. Math.Round uses banker's
		// rounding by default, so 134.5 becomes 134.
		purchasePrice = Math.Round(price * BuildProfile.Instance.CastawayHomeSettings.FirstHousePricePercentage * Math.Pow(BuildProfile.Instance.CastawayHomeSettings.NextHousePricePercentage, structurePlotIndex));

		// Update floater amount
		if (purchaseFloaterObject.Exists()) purchaseFloaterObject.UpdateAmount(purchasePrice);
	}

	public void CreateCollectCurrencyFloater()
	{
		// Build and UnlockStructurePlot both call this, and the guard keeps a plot to a single
		// collect floater.
		if (collectCurrencyFloaterObject.Exists()) return;

		WorldMapView worldMapView = UIManager.Instance.Get<WorldMapView>();

		// Create collect currency floater
		this.collectCurrencyFloaterObject = worldMapView.InstantiateUIObject(CollectCurrencyFloaterObjectResource, worldMapView.transform, "CollectCurrencyFloaterObject", collectCurrencyFloaterObject =>
		{
			collectCurrencyFloaterObject.Initialize(structurePlotObject.transform.position, WorldMapManager.Instance.WorldMapCameraHandler, UIManager.Instance.GetCamera<WorldMapView>(), () =>
			{
				// On clicked
				CollectCurrency(true);
			}, WorldMapView.WorldMapFloaterTypes.WorldMapStructurePlotCollectCurrencyFloater, WorldMapCollectCurrencyFloaterObject.RefreshModes.Timed, () =>
			{
				// On get refresh time
				return interior.CurrentQuest.RatingsData.CurrentRefreshTime;
			}, () =>
			{
				// On time refreshed
				FillCurrencyToCollect();
			}, () =>
			{
				// On task refreshed
				interior.CurrentQuest.RatingsData.UpdateLastUpdate();
			}, () =>
			{
				// On task refreshed
				CollectCurrency();
			}, worldMapRegion, StructurePlotObjectFloaterPositionOffset);
		});
		worldMapView.AddFloaterObject(collectCurrencyFloaterObject);
		UpdateCurrencyToCollect();
	}

	public void FillCurrencyToCollect()
	{
		interior.CurrentQuest.RatingsData.UpdateGemsEarned();
		UpdateCurrencyToCollect();
	}

	public void UpdateCurrencyToCollect()
	{
		currencyToCollect = interior.CurrentQuest.RatingsData.EarnedGemsRounded;
		if (collectCurrencyFloaterObject.Exists()) collectCurrencyFloaterObject.UpdateAmount(currencyToCollect);
		// Every change here also refreshes the region total, so the region must be set by Build
		// first.
		worldMapRegion.UpdateCurrencyToCollect();
	}

	public void CreateRatingsFloater()
	{
		// As with the collect floater, a second call leaves the existing ratings floater in place.
		if (ratingsFloaterObject.Exists()) return;

		WorldMapView worldMapView = UIManager.Instance.Get<WorldMapView>();

		// Create ratings floater
		this.ratingsFloaterObject = worldMapView.InstantiateUIObject(RatingsFloaterObjectResource, worldMapView.transform, "RatingsFloaterObject", ratingsFloaterObject =>
		{
			ratingsFloaterObject.Initialize(structurePlotObject.transform.position, WorldMapManager.Instance.WorldMapCameraHandler, UIManager.Instance.GetCamera<WorldMapView>(), WorldMapView.WorldMapFloaterTypes.WorldMapStructurePlotRatingFloater, () =>
			{
				// On get rating
				return interior.CurrentQuest.RatingsData.CurrentRating;
			}, null, interior.CurrentQuest, StructurePlotObjectFloaterPositionOffset);
		});
		worldMapView.AddFloaterObject(ratingsFloaterObject);
		// Creating the ratings floater also refreshes the collect amount and the region total.
		UpdateCurrencyToCollect();
	}

	public void BuildObject(bool animateObject = false)
	{
		switch (plotType)
		{
			case PlotTypes.DynamicStructure:
				structurePlotObject.Build(topObject.PresetObject, bottomObject.PresetObject, animateObject);
				break;
			case PlotTypes.StaticStructure:
				structurePlotObject.Build(structureTopObject, structureBottomObject, animateObject);
				break;
		}
	}

	void CreateObjectHolder(Transform targetParent, string targetPath, bool handleTransformSettingsUpdate = false)
	{
		// Destroy existing holder
		GameObject exitingObjectHolder = GameObject.Find(targetPath);
		// DestroyImmediate removes the old holder before a new object with the same path is
		// created. A deferred Destroy would leave both in the hierarchy for the rest of the frame.
		if (exitingObjectHolder.Exists()) GameObject.DestroyImmediate(exitingObjectHolder);

		// Create object holder
		objectHolder = new GameObject(id).transform;
		objectHolder.parent = targetParent;
		// The holder is parented and reset first, so the transform settings below act as pure
		// local values.
		objectHolder.ResetLocal();

		// Set transform
		transformSettings.SetTransform(objectHolder);
	}

	public void HandleStructurePlot()
	{
		// Clicks are ignored while a ratings power-up is active.
		if (RatingsData.ActivePowerUp.Exists()) return;

		switch (CurrentPlotState)
		{
			case PlotStates.IsLocked:
				// Locked, do nothing
				break;
			case PlotStates.IsPurchasable:
				UIManager.Instance.Set<BuyHousePopup>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable, UIManager.TransitionTypes.None);
				UIManager.Instance.HandleAction<BuyHousePopup>(p => p.UpdateStructurePlot(this));
				break;
			case PlotStates.IsUnlocked:
				UIManager.Instance.Set<InteriorLevelPopup>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable, UIManager.TransitionTypes.None);
				// The objectives tab opens until the objective rewards of the current quest are
				// claimed. After that the ratings tab opens.
				UIManager.Instance.HandleAction<InteriorLevelPopup>(p => p.UpdateInterior(interior, interior.CurrentQuest.ObjectiveRewardsClaimed ? InteriorLevelPopup.InteriorLevelPopupTypes.RatingsTab : InteriorLevelPopup.InteriorLevelPopupTypes.ObjectivesTab));
				break;
		}
	}

	public void UnlockStructurePlot(bool handleNewGame = false)
	{
		// The flag is set and saved before ratings registration, which matches the order
		// HandleGameData uses on load.
		IsUnlocked = true;
		interior.IsPlayable = true;

		// Reset rating, because of start reward rating bug
		interior.CurrentQuest.RatingsData.UpdateRating(interior);
		interior.CurrentQuest.RatingsData.Register();
		interior.CurrentQuest.RatingsData.WorldMapStructurePlot = this;

		// With handleNewGame, no floaters, build animation or effect are created. The plot then
		// relies on Build reading isUnlocked to show its unlocked state.
		if (!handleNewGame)
		{
			CreateCollectCurrencyFloater();
			CreateRatingsFloater();
			worldMapRegion.RatingsFloaterObject.UpdateInteriorData();
			worldMapRegion.UpdateTotalRating();

			BuildObject(true);

			// Instantiate unlocked effect
			ParticleSystem unlockHouseEffectPrefab = Resources.Load<ParticleSystem>("Prefabs/Particles/UnlockHouseParticle");
			ParticleSystem unlockHouseEffect = GameObject.Instantiate(unlockHouseEffectPrefab);
			unlockHouseEffect.transform.parent = structurePlotObject.transform;
			unlockHouseEffect.transform.ResetLocal();
			// Local position is reset under the plot, but the world rotation is copied from the
			// prefab. The effect therefore keeps the prefab's orientation whatever the plot's
			// rotation is.
			unlockHouseEffect.transform.eulerAngles = unlockHouseEffectPrefab.transform.eulerAngles;
			// Clear(true) and Play(true) also reach child particle systems, so the effect starts
			// fresh.
			unlockHouseEffect.Clear(true);
			unlockHouseEffect.Play(true);

			// Destroy purchase floater
			if (purchaseFloaterObject.Exists())
			{
				// The view's list is cleared before destruction, so it holds no reference to a
				// destroyed floater.
				UIManager.Instance.HandleAction<WorldMapView>(v => v.RemoveFloaterObject(purchaseFloaterObject));
				GameObject.DestroyImmediate(purchaseFloaterObject.gameObject);
				purchaseFloaterObject = null;
			}
		}
	}

	public void CollectCurrency(bool showMessage = false)
	{
		// Zero or negative amounts are ignored, so no message appears and no redeem happens.
		if (!currencyToCollect.IsPositive()) return;

		// Show default message
		if (showMessage && RatingsData.ActivePowerUp.IsNullOrEmpty())
		{
			UIManager.Instance.Get<NotificationMessageBar>().SetMessageWithQueueId("RATING_CURRENCY_COLLECTED", "RATING_CURRENCY", currencyToCollect.FormatAmount());
		}

		// Collect currency and reset timer
		interior.CurrentQuest.RatingsData.RedeemEarnedGems(interior);
		// The message above shows the amount as it was before redeeming, because this call
		// replaces currencyToCollect with the new earned amount.
		UpdateCurrencyToCollect();

		// Show power up message
		if (showMessage && RatingsData.ActivePowerUp.Exists())
		{
			UIManager.Instance.Get<NotificationMessageBar>().UpdateMessageData(RatingsData.EarnedGemsDuringBoostTotal.FormatAmount());
		}
	}

	public void Destroy()
	{
		sceneObjects.Destroy();

		// Unlike the other removals, Destroy is deferred, so the holder stays in the scene until
		// the end of the frame.
		if (objectHolder.Exists()) GameObject.Destroy(objectHolder.gameObject);
	}

	#endregion

	public enum PlotStates
	{
		IsLocked,
		IsPurchasable,
		IsUnlocked
	}

	public enum PlotTypes
	{
		DynamicStructure,
		StaticStructure
	}
}

[Serializable]
public class WorldMapTransformSettings : RENVEVIAClass
{
	[SerializeField, HideInInspector, Tooltip("Position of the object")]
	Vector3 position = Vector3.zero;

	[Tooltip("Rotation of the object")]
	[SerializeField, HideInInspector]
	Vector3 eulerAngles = Vector3.zero;

	[Tooltip("Scale of the object")]
	[SerializeField, HideInInspector]
	float scale = 1;

	#region PROPERTIES

	/// <summary>
	/// Gets the position of the object.
	/// </summary>
	/// <value>The position.</value>
	public Vector3 Position
	{
		get { return position; }
	}

	/// <summary>
	/// Gets the rotation of the object.
	/// </summary>
	/// <value>The object rotation.</value>
	public Vector3 EulerAngles
	{
		get { return eulerAngles; }
	}

	/// <summary>
	/// Gets the scale of the object.
	/// </summary>
	/// <value>The object scale.</value>
	public float Scale
	{
		get { return scale; }
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Sets the transform.
	/// </summary>
	/// <param name="transform">Transform.</param>
	public void SetTransform(Transform transform)
	{
		transform.localPosition = position;
		transform.localEulerAngles = eulerAngles;
		// Scale is uniform: a value of 2 gives a local scale of (2, 2, 2).
		transform.localScale = Vector3.one * scale;
	}
	#endregion
}
