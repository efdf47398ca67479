/*
 * Defines an item template's settings together with helper settings for categories, collision,
 * colors, rarity and transforms. ItemObjectSettings combines authored data with runtime ownership
 * state: an unlock flag, an owned amount and a purchase count. The amount and purchase count are
 * also written into a Data hashtable, which is registered in a static unlocked-items table and
 * saved through GameData. Purchasing, selling, placing and storing all go through AddObject,
 * RemoveObject and SetObject, which update amounts, unlocked categories and the static new-item
 * markers. Prices come from the ItemRaritySettings matching the item's rarity, and its purchase
 * counter inflates those prices exponentially.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


#region Settings

/// <summary>
/// Settings of an item template object
/// </summary>
public class ItemObjectSettings : EntityObjectSettings
{
    #region Properties

    [HideInInspector]
    [SerializeField, Tooltip("The singular display name of the item")]
    private string displayName;
    [HideInInspector]
    [SerializeField, Tooltip("The plural display name of the item")]
    private string displayNamePlural;
    [HideInInspector]
    [SerializeField, Tooltip("The description of the item")]
    private string description;
    [HideInInspector]
    [SerializeField, Tooltip("The object category of the item")]
    private ItemCategorySettings.ObjectCategories objectCategory = ItemCategorySettings.ObjectCategories.Unsorted;
    [HideInInspector]
    [SerializeField, Tooltip("The surface object category of the item")]
    private ItemCategorySettings.ObjectCategories surfaceObjectCategories = ItemCategorySettings.ObjectCategories.Unsorted;
    [HideInInspector]
    [SerializeField, Tooltip("The surface layer type of the item")]
    private SurfaceLayerTypes surfaceLayerType;
    [HideInInspector]
    [SerializeField, Tooltip("The surface object type of the item")]
    private SurfaceObjectTypes surfaceObjectType;
    [HideInInspector]
    [SerializeField, Tooltip("The surface settings of the item")]
    private SurfaceSettings surfaceSettings;
    [HideInInspector]
    [SerializeField, Tooltip("The surface object setting of the item")]
    private SurfaceObjectSettings surfaceObjectSettings;
    /// <summary>
    /// Position offset applied when the item is used as a surface object, half a unit up by
    /// default.
    /// </summary>
    [HideInInspector]
    [SerializeField, Tooltip("")]
    private Vector3 surfaceOffsetPosition = new Vector3(0, 0.5f, 0);
    [HideInInspector]
    [SerializeField]
    private string surfaceObjectId;
    [HideInInspector]
    [SerializeField, Tooltip("Override the rarity of the item")]
    private bool overrideRarity;
    /// <summary>
    /// Used only when overrideRarity is set; otherwise RaritySetting derives the rarity from the
    /// item's theme.
    /// </summary>
    [HideInInspector]
    [SerializeField, Tooltip("The rarity of the item")]
    private ItemRaritySettings.RaritySettings raritySetting;
    [HideInInspector]
    [SerializeField, Tooltip("The applied colors of the item")]
    private List<ItemColorSettings.ColorTypes> appliedColors = new List<ItemColorSettings.ColorTypes>();
    [HideInInspector]
    [SerializeField, Tooltip("The collision settings of the item")]
    private ItemCollisionSettings collisionSettings = new ItemCollisionSettings();
    [HideInInspector]
    [SerializeField, Tooltip("The transform settings of the item")]
    private ItemTransformSettings transformSettings = new ItemTransformSettings();

    #endregion // Properties


    #region Values

    /// <summary>
    /// Runtime-only ownership state, rebuilt each session from saved data through HandleGameData or
    /// set by SetObject.
    /// </summary>
    [NonSerialized]
    private bool isUnlocked;
    [NonSerialized]
    private int currentAmount;
    [NonSerialized]
    private int numberOfPurchases;
    [NonSerialized]
    private ResourceData resourceObject;
    /// <summary>
    /// Lazily built by the Data getter; holds the "current_amount" and "number_of_purchases"
    /// entries that are saved for this item.
    /// </summary>
    private Hashtable data;

    /// <summary>
    /// Maps each category to the ids of items newly unlocked in it, feeding the "new" markers;
    /// SetObject fills it and RemoveAsNewItem drains it.
    /// </summary>
    [NonSerialized]
    public static Dictionary<ItemCategorySettings.ObjectCategories, HashSet<string>> NewItemCategories = new Dictionary<ItemCategorySettings.ObjectCategories, HashSet<string>>();
    /// <summary>
    /// Keyed by item id, with each item's Data table as the value; SetObject adds entries.
    /// </summary>
    private static Hashtable unlockedItems = new Hashtable();
    private static HashSet<ItemCategorySettings.ObjectCategories> unlockedCategories = new HashSet<ItemCategorySettings.ObjectCategories>();

    #endregion // Values


    #region Getter

    #region + Single Values

    public string DisplayName => displayName;
    public string DisplayNamePlural => displayNamePlural;
    public string Description => description;
    public ItemCategorySettings.ObjectCategories ObjectCategory => objectCategory;
    public SurfaceLayerTypes SurfaceLayerType => surfaceLayerType;
    public SurfaceObjectTypes SurfaceObjectType => surfaceObjectType;
    public SurfaceSettings SurfaceSetting => surfaceSettings;
    public Vector3 SurfaceOffsetPosition => surfaceOffsetPosition;
    /// <summary>
    /// Rarity source: the serialized value when overridden, otherwise the rarity that the current
    /// theme event manager assigns to this item's theme.
    /// </summary>
    public ItemRaritySettings.RaritySettings RaritySetting => overrideRarity ? raritySetting : GetRaritySetting(RENVEVIAManagerInstance<ThemeEventManager>.Instance);
    public List<ItemColorSettings.ColorTypes> AppliedColors => appliedColors;
    /// <summary>
    /// Packs the applied colors into a bit mask in which each entry adds the bit at its enum value;
    /// for example Red (0) and Blue (6) give 1 + 64 = 65. An empty or null list yields 0.
    /// </summary>
    public int AppliedColorsBinary
    {
        get
        {
            if (appliedColors.IsNullOrEmpty())
            {
                return 0;
            }
            int binaryValue = 0;
            appliedColors.HandleAction(c => binaryValue += 1 << (int)c);
            return binaryValue;
        }
    }
    public ItemCollisionSettings CollisionSettings => collisionSettings;
    public ItemTransformSettings TransformSettings => transformSettings;
    public bool IsUnlocked
    {
        // When the build profile unlocks all items, the first read of a still-locked item unlocks
        // it with an amount of 1. No new-item marker is set, but the CurrentAmount setter still
        // writes Data and requests a save.
        get
        {
            if(BuildProfile.Instance.CastawayHomeSettings.AllItemsUnlocked && !isUnlocked)
            {
                SetObject(1, false);
            }
            return isUnlocked;
        }
    }
    public int CurrentAmount
    {
        // Applies the same all-items-unlocked promotion as IsUnlocked, so reading the amount can
        // unlock the item as a side effect.
        get
        {
            if(BuildProfile.Instance.CastawayHomeSettings.AllItemsUnlocked && !isUnlocked)
            {
                SetObject(1, false);
            }
            return currentAmount;
        }
        // Each assignment mirrors the value into Data and requests a player-data save, so loops of
        // increments each trigger a save request.
        set
        {
            currentAmount = value;
            Data.Set("current_amount", currentAmount);
            GameData.SaveGameData(GameData.GameDataTypes.PlayerData, 0.5f);
        }
    }
    public int NumberOfPurchases
    {
        get => numberOfPurchases;
        // Mirrored into Data and saved like CurrentAmount; HandleGameData also goes through this
        // setter when restoring.
        set
        {
            numberOfPurchases = value;
            Data.Set("number_of_purchases", numberOfPurchases);
            GameData.SaveGameData(GameData.GameDataTypes.PlayerData, 0.5f);
        }
    }
    /// <summary>
    /// True when the category has a non-empty set of new item ids; a category without an entry
    /// counts as not new.
    /// </summary>
    public static bool NewCategory(ItemCategorySettings.ObjectCategories itemCategory)
    {
        return NewItemCategories.ContainsKey(itemCategory) ? NewItemCategories[itemCategory].IsFilled() : false;
    }
    public bool NewItem(ItemCategorySettings.ObjectCategories itemCategory)
    {
        return NewItemCategories.ContainsKey(itemCategory) ? NewItemCategories[itemCategory].Contains(id) : false;
    }
    /// <summary>
    /// Removes this item's id from the category's new set and drops the category key once the set
    /// is empty, so NewCategory reports false for it afterwards.
    /// </summary>
    public void RemoveAsNewItem(ItemCategorySettings.ObjectCategories itemCategory)
    {
        if (!NewItemCategories.ContainsKey(itemCategory) || !NewItemCategories[itemCategory].Contains(id))
        {
            return;
        }
        NewItemCategories[itemCategory].Remove(id);
        if (NewItemCategories[itemCategory].IsNullOrEmpty())
        {
            NewItemCategories[itemCategory] = null;
            NewItemCategories.Remove(itemCategory);
        }
    }
    public ResourceData ResourceObject
    {
        get => resourceObject;
        set => resourceObject = value;
    }

    #endregion // + Single Values


    #region + Lists

    public static Hashtable UnlockedItems => unlockedItems;
    public static HashSet<ItemCategorySettings.ObjectCategories> UnlockedCategories => unlockedCategories;
    /// <summary>
    /// Rebuilt whenever the table is null or empty, seeding both saved keys with 0, so callers can
    /// call Set on it without checks.
    /// </summary>
    public Hashtable Data
    {
        get
        {
            if (data.IsNullOrEmpty())
            {
                data = new Hashtable();
                data.Set("current_amount", 0);
                data.Set("number_of_purchases", 0);
            }
            return data;
        }
    }

    /// <summary>
    /// Restores ownership from a saved table keyed by item id, with each value holding the per-item
    /// hashtable. Unknown ids or unreadable values are logged and skipped without stopping the
    /// loop.
    /// </summary>
    public static void HandleGameData(Hashtable unlockedItems)
    {
        if (unlockedItems.IsNullOrEmpty())
        {
            RENVEVIATools.LogError("[ItemObjectSettings] HandleGameData: GameData not found");
            return;
        }
        foreach (DictionaryEntry pair in unlockedItems)
        {
            var itemObject = RENVEVIAManagerInstance<ResourceManager>.Instance.GetObject<ItemObjectSettings>(EntityObject.ObjectTypes.Item, pair.Key.ToString());
            if (itemObject.IsNullOrEmpty())
            {
                RENVEVIATools.LogError("[ItemObjectSettings] HandleGameData: Object with id={0} not found", false, pair.Key);
            }
            else
            {
                var itemData = pair.Value.ToHashtable();
                if (itemData.IsNullOrEmpty())
                {
                    RENVEVIATools.LogError("[ItemObjectSettings] HandleGameData: GameData with id={0} not found", false, pair.Key);
                }
                else
                {
                    // handleNew is false so that restored items are not flagged as new. The amount
                    // is applied before the purchase count; both setters request a save.
                    itemObject.SetObject(itemData.Get("current_amount").ToInt(), false);
                    itemObject.NumberOfPurchases = itemData.Get("number_of_purchases").ToInt();
                }
            }
        }
    }

    #endregion // + Lists


    #region + Behaviours

    /// <summary>
    /// Prices scale with the purchase count kept on the shared rarity settings, not with this
    /// item's own count.
    /// </summary>
    public double PurchasePrice => RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings(RaritySetting).PurchasePrice();
    public double SellPrice => RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings(RaritySetting).SellPrice();
    /// <summary>
    /// Locked when not unlocked, Available when at least one is owned, and Unlocked when the item
    /// was acquired but the amount is zero or less. Evaluating IsUnlocked first may unlock the item
    /// under the all-items profile.
    /// </summary>
    public States CurrentState => !IsUnlocked ? States.IsLocked : currentAmount.IsPositive() ? States.IsAvailable : States.IsUnlocked;

    #endregion // + Behaviours

    #endregion // Getter


    #region API

    /// <summary>
    /// Runs the base initialization, then builds the trigger collider child on the given item
    /// object.
    /// </summary>
    public void Initialize(ItemObject itemObject)
    {
        base.Initialize();
        collisionSettings.CreateCollider(itemObject);
    }
    /// <summary>
    /// Each UI target is optional and is skipped when it does not exist.
    /// </summary>
    public void UpdateGraphics(UILabel titleLabel = null, UILabel descriptionLabel = null, List<ItemColorOption> itemColors = null)
    {
        if (titleLabel.Exists())
        {
            titleLabel.text = displayName;
        }
        if (descriptionLabel.Exists())
        {
            descriptionLabel.text = description;
        }
        if (itemColors.IsFilled())
        {
            // Sorts the serialized list in place by descending enum value, so [Red, Blue] becomes
            // [Blue, Red] and color slots are filled in that order.
            appliedColors.Sort(SortColors);

            // The first slots receive the matching color entries found by type in ItemManager's
            // available colors; slots beyond the applied colors are disabled.
            for (int i = 0; i < itemColors.Count; i++)
            {
                if (appliedColors.Count > i)
                {
                    itemColors[i].UpdateColor(true, RENVEVIAManagerInstance<ItemManager>.Instance.AvailableColors.List.Find(c => c.Type.Equals(appliedColors[i])));
                }
                else
                {
                    itemColors[i].Disable();
                }
            }
        }
    }
    /// <summary>
    /// Moving a placed item back to storage reports one removal to the active interior's place
    /// objectives and then adds one to the owned amount.
    /// </summary>
    public void StoreObject(ItemObject itemObject = null)
    {
        RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.UpdateObjectives(Objective.ObjectiveTypes.Place, Objective.ObjectiveUpdateTypes.Remove, this, 1, itemObject);
        AddObject();
    }
    /// <summary>
    /// The reverse of StoreObject: it reports one placement and then takes one from the owned
    /// amount.
    /// </summary>
    public void PlaceObject(ItemObject itemObject = null)
    {
        RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.UpdateObjectives(Objective.ObjectiveTypes.Place, Objective.ObjectiveUpdateTypes.Add, this, 1, itemObject);
        RemoveObject();
    }
    /// <summary>
    /// Marks the item unlocked, sets the amount (which saves) and registers Data under the item id.
    /// objectCategory is a flag set, so the loop visits every defined category and handles each
    /// flag present; for example Art|Chairs adds both Art and Chairs to the unlocked categories
    /// and, when handleNew is true, to the new-item sets.
    /// </summary>
    public void SetObject(int currentAmount = 1, bool handleNew = true)
    {
        isUnlocked = true;
        CurrentAmount = currentAmount;
        unlockedItems.Set(id, Data);

        foreach (ItemCategorySettings.ObjectCategories category in Enum.GetValues(typeof(ItemCategorySettings.ObjectCategories)))
        {
            if (objectCategory.HasFlag(category))
            {
                unlockedCategories.SafelyAdd(category);
                if (handleNew)
                {
                    if (NewItemCategories.ContainsKey(category))
                    {
                        NewItemCategories[category].SafelyAdd(id);
                    }
                    else
                    {
                        NewItemCategories.Add(category, new HashSet<string>() { id });
                    }
                }
            }
        }
    }
    /// <summary>
    /// Raises both the item's own purchase count and the shared rarity counter, and the rarity
    /// counter raises the next price for every item of that rarity.
    /// </summary>
    public void PurchaseObject()
    {
        AddObject();
        NumberOfPurchases++;
        RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings(RaritySetting).NumberOfPurchases++;
    }
    /// <summary>
    /// Both counters are decremented only while positive, so selling more than was bought leaves
    /// them at zero rather than negative.
    /// </summary>
    public void SellObject()
    {
        RemoveObject();
        if (NumberOfPurchases.IsPositive())
        {
            NumberOfPurchases--;
        }
        if (RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings(RaritySetting).NumberOfPurchases.IsPositive())
        {
            RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings(RaritySetting).NumberOfPurchases--;
        }
    }
    /// <summary>
    /// The first acquisition goes through SetObject with its defaults (amount 1, marked as new);
    /// later ones only increment the amount.
    /// </summary>
    public void AddObject()
    {
        if (!isUnlocked)
        {
            SetObject();
        }
        else
        {
            CurrentAmount++;
        }
    }
    public void RemoveObject() => CurrentAmount--;

    #endregion // API


    #region Helpers

    /// <summary>
    /// Outside play mode with no manager instance available, the manager prefab is loaded from
    /// Resources so that editor code can still resolve the theme rarity.
    /// </summary>
    private ItemRaritySettings.RaritySettings GetRaritySetting(ThemeEventManager themeEventManager)
    {
        if (!Application.isPlaying && themeEventManager.IsNullOrEmpty())
        {
            themeEventManager = Resources.Load<ThemeEventManager>("Prefabs/Managers/ThemeEventManager");
        }
        return themeEventManager.GetThemeEventRarity(theme);
    }
    /// <summary>
    /// A negative theme or category means that filter is ignored. The category is read as a flag
    /// mask, and the item matches when it shares any flag with it; for example a mask of Art|Chairs
    /// (2 + 2048) matches an item whose category is Chairs. On a match the item's rarity is added
    /// to availableRarities.
    /// </summary>
    public bool IsMatch(int category, int theme, List<ItemRaritySettings.RaritySettings> availableRarities)
    {
        bool isTheme = !theme.IsNegative();
        if (isTheme && !this.theme.Equals((ThemeEvent.Themes)theme))
        {
            return false;
        }

        bool isCategory = !category.IsNegative();
        if (isCategory)
        {
            var categoryType = (ItemCategorySettings.ObjectCategories)category;
            foreach (ItemCategorySettings.ObjectCategories newCategory in Enum.GetValues(typeof(ItemCategorySettings.ObjectCategories)))
            {
                if (categoryType.HasFlag(newCategory) && objectCategory.HasFlag(newCategory))
                {
                    availableRarities.SafelyAdd(RaritySetting);
                    return true;
                }
            }
            return false;
        }
        else
        {
            availableRarities.SafelyAdd(RaritySetting);
            return true;
        }
    }
    /// <summary>
    /// Compares the serialized rarity field directly, whether or not overrideRarity is set.
    /// </summary>
    public bool IsMatch(ItemRaritySettings.RaritySettings rarity) => raritySetting.Equals(rarity);
    /// <summary>
    /// Compares b to a, giving descending order by enum value.
    /// </summary>
    private int SortColors(ItemColorSettings.ColorTypes a, ItemColorSettings.ColorTypes b) => ((int)b).CompareTo((int)a);

    #endregion // Helpers


    #region Type
    #region Object

    /// <summary>
    /// Ownership states returned by CurrentState.
    /// </summary>
    public enum States
    {
        IsLocked = 0,
        IsUnlocked = 1,
        IsAvailable = 2
    }

    #endregion // Object
    #region Surface

    public enum SurfaceLayerTypes
    {
        Tile = 0,
        Ground = 1,
        Wall = 2,
        Ceiling = 3,
    }
    public enum SurfaceObjectSettings
    {
        AllObjects = 0,
        SpecificCategories = 1,
        SpecificIdentifier = 2,
    }
    public enum SurfaceObjectTypes
    {
        GridObject = 0,
        TerrainSurfaceMaterial = 1,
        WallSurfaceMaterial = 2,
    }
    public enum SurfaceSettings
    {
        Default = 0,
        FlatSurface = 1,
        PlacableOnFlatSurface = 2
    }

    #endregion // Surface

    #endregion // Type
}
#endregion // Settings


#region Category Settings

/// <summary>
/// Display and icon data for one item category, identified by a value of the ObjectCategories flags
/// enum.
/// </summary>
[Serializable]
public class ItemCategorySettings : RENVEVIAClass
{
    #region Properties

    [SerializeField]
    [HideInInspector]
    [Tooltip("The display name of the category")]
    private string displayName;
    [SerializeField]
    [HideInInspector]
    [Tooltip("The plural display name of the category")]
    private string displayNamePlural;
    [SerializeField]
    [HideInInspector]
    [Tooltip("The badge name of the category")]
    private string badgeName;
    [SerializeField]
    [HideInInspector]
    [Tooltip("The active icon identifier of the category")]
    private string activeIconId;
    [HideInInspector]
    [SerializeField]
    [Tooltip("The inactive icon identifier of the category")]
    private string inactiveIconId;
    [SerializeField]
    [HideInInspector]
    [Tooltip("The category type")]
    private ObjectCategories category = ObjectCategories.Unsorted;
    [SerializeField]
    [HideInInspector]
    private Color titleColor = Color.white;
    [HideInInspector]
    [SerializeField]
    private string boosterPackPresetId = string.Empty;

    #endregion // Properties


    #region Getter

    public ObjectCategories Category => category;
    public string DisplayName => displayName;
    public string DisplayNamePlural => displayNamePlural;
    public string BadgeName => badgeName;
    public string ActiveIconId => activeIconId;
    public string InactiveIconId => inactiveIconId;
    public Color TitleColor => titleColor;

    public string BoosterPackPresetId => boosterPackPresetId;

    #endregion // Getter


    #region API

    /// <summary>
    /// Chooses the singular or plural name.
    /// </summary>
    public string GetDisplayName(bool isSingular) => isSingular ? displayName : displayNamePlural;

    #endregion // API


    #region Type

    /// <summary>
    /// Each value is a single bit, so an item's category field can combine several categories and
    /// be tested with HasFlag.
    /// </summary>
    [Flags]
    public enum ObjectCategories
    {
        Unsorted = 1,
        Art = 2,
        Cabinets = 4,
        Ceiling = 8,
        Recreation = 32,
        Floors = 64,
        FloorDecorations = 128,
        Household = 256,
        Lighting = 512,
        Greenery = 1024,
        Chairs = 2048,
        Tables = 4096,
        Wallpapers = 8192,
        WallDecorations = 16384,
        Windows = 32768,
        Fences = 65536,
        Beds = 262144,
        Occupation = 524288,
    }

    #endregion // Type
}

#endregion // Category Settings


#region Collision Settings

[Serializable]
public class ItemCollisionSettings : RENVEVIAClass
{
    #region Properties

    [HideInInspector]
    [SerializeField, Tooltip("The collision type of the item")]
    private CollisionTypes collisionType;
    [HideInInspector]
    [SerializeField, Tooltip("Center of the collision box")]
    private Vector3 collisionCenter = Vector3.zero;
    [HideInInspector]
    [SerializeField, Tooltip("Size of the collision box")]
    private Vector3 collisionSize = Vector3.zero;

    #endregion // Properties


    #region API

    /// <summary>
    /// Creates a child object named "item_trigger" under the item's transform and initializes an
    /// ItemCollisionObject on it with this collision type, center and size.
    /// </summary>
    public void CreateCollider(ItemObject itemObject)
    {
        var newGameObject = RENVEVIATools.CreateGameObject("item_trigger", itemObject.transform, 30);
        var collisionObject = newGameObject.AddComponent<ItemCollisionObject>();
        collisionObject.Initialize(itemObject, collisionType, collisionCenter, collisionSize);
    }

    #endregion // API


    #region Type

    public enum CollisionTypes
    {
        MeshCollider = 0,
        BoxCollider = 1,
    }

    #endregion // Type
}
#endregion // Collision Settings


#region Color Settings

/// <summary>
/// Maps a color type to its display color, shadow color and name; ItemObjectSettings looks these
/// entries up by Type.
/// </summary>
[Serializable]
public class ItemColorSettings : RENVEVIAClass
{
    #region Properties

    [HideInInspector]
    [SerializeField, Tooltip("Type of the setting")]
    private ColorTypes type;
    [HideInInspector]
    [SerializeField, Tooltip("Color of the setting")]
    private Color color = Color.white;
    [HideInInspector]
    [SerializeField]
    private Color shadowColor = Color.black;
    [HideInInspector]
    [SerializeField]
    private string displayName;


    #endregion // Properties


    #region Getter

    public ColorTypes Type => type;
    public Color Color => color;
    public Color ShadowColor => shadowColor;
    public string DisplayName => displayName;

    #endregion // Getter


    #region Type

    /// <summary>
    /// Enum values also serve as bit positions in AppliedColorsBinary and as the sort key for the
    /// color slots.
    /// </summary>
    public enum ColorTypes
    {
        Red = 0,
        Yellow = 1,
        Orange = 2,
        Brown = 3,
        Black = 4,
        White = 5,
        Blue = 6,
        Green = 7,
        Pink = 8,
        Purple = 9
    }

    #endregion // Type
}

#endregion // Color Settings


#region Rarity Settings

/// <summary>
/// Per-rarity pricing and banner styling; numberOfPurchases is shared by all items of the rarity
/// and inflates their prices.
/// </summary>
[Serializable]
public class ItemRaritySettings : RENVEVIAClass
{
    #region Properties

    [HideInInspector]
    [SerializeField, Tooltip("Type of the setting")]
    private RaritySettings raritySetting;
    [HideInInspector]
    [SerializeField, Tooltip("Purchase price of the setting")]
    private double purchasePrice;
    [HideInInspector]
    [SerializeField, Tooltip("Sell price of the setting")]
    private double sellPrice;
    [HideInInspector]
    [SerializeField, Tooltip("Purchase/Sell price inflation according to number of purchases (1 = 100%)")]
    private double priceInflation = 1.5f;
    [HideInInspector]
    [SerializeField, Tooltip("Base rating score for this rarity")]
    private int baseRating = 100;
    [HideInInspector]
    [SerializeField, Tooltip("The display name of the settings")]
    private string displayName = string.Empty;
    [HideInInspector]
    [SerializeField, Tooltip("Color of the banner")]
    private Color bannerColor = Color.white;
    [HideInInspector]
    [SerializeField, Tooltip("Shadow color of the banner")]
    private Color bannerShadowColor = Color.white;
    [HideInInspector]
    [SerializeField, Tooltip("Color of the inactive banner")]
    private Color inactiveBannerColor = Color.white;
    [HideInInspector]
    [SerializeField, Tooltip("Shadow color of the inactive banner")]
    private Color inactiveBannerShadowColor = Color.white;
    [HideInInspector]
    [SerializeField, Tooltip("The active sprite identifier of the rarity")]
    private string rarityIconSpriteId;
    [HideInInspector]
    [SerializeField, Tooltip("The inactive sprite identifier of the rarity")]
    private string inactiveRarityIconSpriteId;
    [HideInInspector]
    [SerializeField, Tooltip("Color of the locked background")]
    private Color lockedBackgroundColor = Color.white;
    [HideInInspector]
    [SerializeField, Tooltip("Color of the locked icon")]
    private Color lockedIconColor = Color.white;

    /// <summary>
    /// Runtime purchase count for the rarity, restored through HandleGameData and mirrored into
    /// Data when set.
    /// </summary>
    [NonSerialized]
    private int numberOfPurchases;
    private Hashtable data;

    #endregion // Properties

    #region Getter

    public RaritySettings RaritySetting { get => raritySetting; set => raritySetting = value; }
    /// <summary>
    /// Price is the base price times the inflation raised to the purchase count, then rounded; for
    /// example a base of 100 with inflation 1.5 after 2 purchases gives 100 × 2.25 = 225. With a
    /// count of 0 the base price is returned.
    /// </summary>
    public double PurchasePrice() => Math.Round(purchasePrice * Math.Pow(priceInflation, numberOfPurchases));
    /// <summary>
    /// Same formula for a given purchase count, for example to preview a future price without
    /// changing the stored counter.
    /// </summary>
    public double PurchasePrice(int numberOfPurchases) => Math.Round(purchasePrice * Math.Pow(priceInflation, numberOfPurchases));
    /// <summary>
    /// Sell prices inflate with the same factor and counter as purchase prices.
    /// </summary>
    public double SellPrice() => Math.Round(sellPrice * Math.Pow(priceInflation, numberOfPurchases));
    public double SellPrice(int numberOfPurchases) => Math.Round(sellPrice * Math.Pow(priceInflation, numberOfPurchases));
    public double PriceInflation => priceInflation;
    public int BaseRating => baseRating;
    public string DisplayName => displayName;
    public Color BannerColor => bannerColor;
    public Color BannerShadowColor => bannerShadowColor;
    public Color InactiveBannerColor => inactiveBannerColor;
    public Color InactiveBannerShadowColor => inactiveBannerShadowColor;
    public Color LockedBackgroundColor => lockedBackgroundColor;
    public Color LockedIconColor => lockedIconColor;
    public string RarityIconSpriteId => rarityIconSpriteId;
    public string InactiveRarityIconSpriteId => inactiveRarityIconSpriteId;
    /// <summary>
    /// Each assignment writes the value into Data and requests a player-data save.
    /// </summary>
    public int NumberOfPurchases
    {
        get => numberOfPurchases;
        set
        {
            numberOfPurchases = value;
            Data.Set("number_of_purchases", numberOfPurchases);
            GameData.SaveGameData(GameData.GameDataTypes.PlayerData, 0.5f);
        }
    }
    /// <summary>
    /// Rebuilt with a zero purchase count whenever the table is null or empty.
    /// </summary>
    public Hashtable Data
    {
        get
        {
            if (data.IsNullOrEmpty())
            {
                data = new Hashtable();
                data.Set("number_of_purchases", 0);
            }
            return data;
        }
    }

    #endregion // Getter


    #region API

    /// <summary>
    /// An empty or missing table is logged with the rarity and leaves the counter unchanged.
    /// </summary>
    public void HandleGameData(Hashtable rarityData)
    {
        if (rarityData.IsNullOrEmpty())
        {
            RENVEVIATools.LogError("[ItemRaritySettings] HandleGameData: GameData with rarity={0} not found", false, raritySetting);
            return;
        }
        NumberOfPurchases = rarityData.Get("number_of_purchases").ToInt();
    }
    /// <summary>
    /// Only the banner colors switch with isInactive; the label and icon sprite use the active
    /// values.
    /// </summary>
    public void UpdateGraphics(UILabel uiLabel = null, UISprite uiSprite = null, UISprite backgroundSprite = null, UISprite backgroundCorrectionSprite = null, bool isInactive = false)
    {
        if (uiLabel.Exists())
        {
            uiLabel.text = displayName;
        }
        if (uiSprite.Exists())
        {
            uiSprite.spriteName = rarityIconSpriteId;
        }
        if (backgroundSprite.Exists())
        {
            backgroundSprite.color = isInactive ? inactiveBannerColor : bannerColor;
        }
        if (backgroundCorrectionSprite.Exists())
        {
            backgroundCorrectionSprite.color = isInactive ? inactiveBannerColor : bannerColor;
        }
    }

    #endregion // API


    #region Type

    public enum RaritySettings
    {
        Common = 0,
        Uncommon = 1,
        Rare = 2,
        VeryRare = 3,
        Exotic = 4,
    }

    #endregion // Type
}

#endregion // Rarity Settings


#region Transform Settings

[Serializable]
public class ItemTransformSettings : RENVEVIAClass
{
    #region Properties

    [HideInInspector]
    [SerializeField, Tooltip("Position of the object")]
    private Vector3 position = Vector3.zero;
    [HideInInspector]
    [SerializeField, Tooltip("Rotation of the object")]
    private Vector3 eulerAngles = Vector3.zero;
    [HideInInspector]
    [SerializeField, Tooltip("Scale of the object")]
    private float scale = 1;

    #endregion // Properties


    #region API

    /// <summary>
    /// Applies the stored local position and rotation and a uniform scale; for example a scale of 2
    /// gives a local scale of (2, 2, 2).
    /// </summary>
    public void SetTransform(Transform transform)
    {
        transform.localPosition = position;
        transform.localEulerAngles = eulerAngles;
        transform.localScale = Vector3.one * scale;
    }

    #endregion // API
}

#endregion // Transform Settings
