using UnityEngine;
using System;
using System.Text;
using System.Collections;

/// <summary>
/// Objective class used for completing custom objectives in Store City
/// </summary>
[Serializable]
public class Objective : RENVEVIAClass
{
    /// <summary>
    /// An Enum supporting the current objective type settings
    /// </summary>
    [Flags]
    public enum ObjectiveSettings
    {
        /// <summary>
        /// Flags are powers of two so several filters can be combined; every set filter must pass
        /// in IsValid, except that SpecificId overrides all the others.
        /// </summary>
        SpecificId = 1,
        SpecificCategory = 2,
        SpecificRarity = 4,
        SpecificColor = 8,
        SpecificTheme = 16
    }

    /// <summary>
    /// An Enum supporting the types of objectives
    /// </summary>
    public enum ObjectiveTypes
    {
        Place,
        Move,
        Remove,
        Rotate,
        Replace
    }

    /// <summary>
    /// An Enum supporting the objective update options
    /// </summary>
    public enum ObjectiveUpdateTypes
    {
        Add,
        Remove
    }

    /// <summary>
    /// An Enum supporting the objective amount required to be completed
    /// </summary>
    public enum ObjectiveAmountTypes
    {
        SpecificAmount,
        All
    }

    /// <summary>
    /// An Enum supporting the objective filter to be completed
    /// </summary>
    public enum ObjectiveFilterTypes
    {
        None,
        SpecificSettings
    }

    /// <summary>
    /// An Enum supporting the rarity filters to be completed
    /// </summary>
    public enum RarityFilters
    {
        IsEqual,
        IsEqualOrHigher,
        IsEqualOrLower
    }

    /// <summary>
    /// An Enum supporting the objective status of this objective
    /// </summary>
    public enum ObjectiveStatuses
    {
        MainObjective,
        OptionalObjective
    }

    /// <summary>
    /// An Enum supporting the different objective states this objective is in while playing
    /// </summary>
    public enum ObjectiveStates
    {
        /// <summary>
        /// The order is significant: code compares with "&gt;= Completed", so Completed and
        /// TurnedIn both count as finished. New states must keep that ordering.
        /// </summary>
        Active,
        Updated,
        Completed,
        TurnedIn
    }
    
    [HideInInspector]
    [SerializeField]
    [Tooltip("The objective identifer")]
    private string id = string.Empty;
    [HideInInspector]
    [Tooltip("The objective status")]
    [SerializeField]
    private ObjectiveStatuses objectiveStatus = ObjectiveStatuses.MainObjective;
    [HideInInspector]
    [Tooltip("The objective types")]
    [SerializeField]
    private ObjectiveSettings objectiveSettings = ObjectiveSettings.SpecificId;
    [HideInInspector]
    [Tooltip("THe type of the objective")]
    [SerializeField]
    private ObjectiveTypes objectiveType = ObjectiveTypes.Place;
    [HideInInspector]
    [Tooltip("The target item object identifier requirement for the objective")]
    [SerializeField]
    private string objectId = string.Empty;
    [SerializeField]
    [Tooltip("Specific amount required or all required")]
    [HideInInspector]
    private ObjectiveFilterTypes objectiveFilterType = ObjectiveFilterTypes.None;
    [SerializeField]
    [Tooltip("Amount type required to complete the objective")]
    [HideInInspector]
    private ObjectiveAmountTypes objectiveAmountType = ObjectiveAmountTypes.SpecificAmount;
    [Tooltip("The required amount to complete the objective")]
    [HideInInspector]
    [SerializeField]
    private int requiredAmount = 1;

    [SerializeField]
    [HideInInspector]
    [Tooltip("The target object rarity setting for the objective")]
    private ItemRaritySettings.RaritySettings objectRarity = ItemRaritySettings.RaritySettings.Common;

    [SerializeField]
    [HideInInspector]
    [Tooltip("The target object rarity filter for the objective")]
    private RarityFilters rarityFilter = RarityFilters.IsEqual;

    [SerializeField]
    [HideInInspector]
    [Tooltip("The target object category requirement for the objective")]
    private ItemCategorySettings.ObjectCategories objectCategory = ItemCategorySettings.ObjectCategories.Unsorted;

    [SerializeField]
    [Tooltip("The target color settings for the objective")]
    [HideInInspector]  
    private ItemColorSettings.ColorTypes objectColorType = ItemColorSettings.ColorTypes.Blue;

    [SerializeField]
    [HideInInspector]
    [Tooltip("The target theme requirement for the objective")]
    private ThemeEvent.Themes objectTheme = ThemeEvent.Themes.Default;
    
    /// <summary>
    /// Runtime progress is not serialized with the asset. It is mirrored into Data and persisted
    /// through GameData instead.
    /// </summary>
    [NonSerialized]
    private int targetAmount = 0;
    [NonSerialized]
    private int currentAmount = 0;
    [NonSerialized]
    private ObjectiveStates objectiveState = ObjectiveStates.Active;
    [NonSerialized]
    private bool newlyCompleted = false;

    [NonSerialized]
    private Hashtable data;

    /// <summary>
    /// Gets the objective identifier
    /// </summary>
    /// <value>The objective identifier</value>
    public string Id
    {
        get
        {
            return id;
        }
    }

    /// <summary>
    /// Gets the objective status setting
    /// </summary>
    /// <value>The objective status setting</value>
    public ObjectiveStatuses ObjectiveStatus
    {
        get
        {
            return objectiveStatus;
        }
    }

    /// <summary>
    /// Sets the target amount
    /// </summary>
    /// <value>The target amount</value>
    public int TargetAmount
    {
        set
        {
            // Every set writes the Data mirror and requests a world map save, so the saved value
            // never lags behind the field.
            targetAmount = value;
            Data.Set("target_amount", targetAmount); 
			
			GameData.SaveGameData (GameData.GameDataTypes.WorldMapData, 0.5f);
        }
    }

    /// <summary>
    /// Sets the current amount
    /// </summary>
    /// <value>The current amount</value>
    public int CurrentAmount
    {
        set
        {
            currentAmount = value;
            Data.Set("current_amount", currentAmount);

			GameData.SaveGameData (GameData.GameDataTypes.WorldMapData, 0.5f);
        }
    }

    /// <summary>
    /// Gets the current amount ratio
    /// </summary>
    /// <value>The current amount ratio</value>
    public string CurrentRatio
    {
        get
        {
            // Empty once Completed or TurnedIn. Otherwise it reads e.g. "2/5" for 2 of 5 done.
            return objectiveState >= ObjectiveStates.Completed ? string.Empty : string.Format("{0}/{1}", currentAmount, targetAmount);
        }
    }

    /// <summary>
    /// Gets the objective state
    /// </summary>
    /// <value>The objective state</value>
    public ObjectiveStates ObjectiveState
    {
        get
        {
            return objectiveState;
        }
        set
        {
            objectiveState = value;
            Data.Set("objective_state", (int)objectiveState);
			
			GameData.SaveGameData (GameData.GameDataTypes.WorldMapData, 0.5f);
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="Objective"/> is newly completed.
    /// </summary>
    /// <value><c>true</c> if newly completed; otherwise, <c>false</c>.</value>
    public bool NewlyCompleted 
    { 
        get 
        {
            // Set true only when UpdateObjective completes the objective. It is neither serialized
            // nor stored in Data, so it does not survive a reload.
            return newlyCompleted;
        }
        set
        {
            newlyCompleted = value;
        }
    }

    /// <summary>
    /// Gets the Hashtable to be used for GameData data
    /// </summary>
    /// <value>The Hashtable containg data to be used for GameData</value>
    public Hashtable Data
    {
        get
        {
            // Rebuilt with zeroed entries when missing or emptied; objective_state 0 is Active.
            if (data.IsNullOrEmpty())
            {
                data = new Hashtable();
                data.Set("current_amount", 0);
                data.Set("target_amount", 0);
                data.Set("objective_state", 0);
            }

            return data;
        }
    }

    /// <summary>
    /// Handles the game data for the objective
    /// </summary>
    /// <param name="objectiveData">Objective data.</param>
    public void HandleGameData(Hashtable objectiveData)
    {
        
        // A missing or empty table is logged and leaves the current progress untouched.
        if (objectiveData.IsNullOrEmpty())
        {
            RENVEVIATools.LogError("[Objective] HandleGameData: GameData with id={0} not found", false, id);
			return;
        }

        //Only get the necessary data to adjust the parts of this objective contained in this data
        
        ObjectiveState = (ObjectiveStates)objectiveData.Get("objective_state").ToInt();
        // Goes through the property setters so Data is rewritten and a save is requested for each
        // of the three values.
        CurrentAmount = objectiveData.Get("current_amount").ToInt();
        TargetAmount = objectiveData.Get("target_amount").ToInt();
    }

    /// <summary>
    /// Gets the formatted objective string
    /// </summary>
    /// <returns>The formatted objective string.</returns>
    /// <param name="addBBcode">If set to <c>true</c> add BBcode strikethrough.</param>
    public string FormattedObjectiveString(bool addBBcode = true, bool objectiveId = false)
    {
        // With objectiveId set, the result is a key-like string built from enum names instead of
        // display names. For example, MainObjective, Place, addBBcode false and no filters give
        // "MAINOBJECTIVE_Place items".
        StringBuilder objectiveString = new StringBuilder(string.Format((addBBcode) ? "[b]{0}[/b]" : "{0}", objectiveType));

        if (objectiveId)
        {
            objectiveString.Insert(0,  string.Format("{0}_", objectiveStatus.ToString().ToUpper()));
        }

        // The singular noun is used only for a specific, singular amount. The id form always
        // starts from the plural.
        string lastWord = (objectiveId ? "items" : (objectiveAmountType.Equals(ObjectiveAmountTypes.SpecificAmount) && requiredAmount.IsSingular()) ? "item" : "items");

        //-- If there is a required filter setting then need to check which of the two (id check or category check) is needed to get the final word of the objective
        if (objectiveFilterType.Equals(ObjectiveFilterTypes.SpecificSettings))
        {
            //-- If the objective requires a specific item then get the item's display name
            if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificId))
            {
                if (objectiveId)
                {
                    lastWord = objectId;
                }
                else
                {
                    ItemObject itemObject = null;
                    
                    GameManager.Instance.HandleManagerMethod<ResourceManager>((ResourceManager r) =>
                        {
                            itemObject = r.GetObject<ItemObject, ItemObjectSettings>(EntityObject.ObjectTypes.Item, objectId);
                        });
                    
                    // itemObject stays null if the manager call does not run or the lookup fails;
                    // the generic noun is then kept.
                    if (itemObject.Exists())
                    {
                        lastWord = requiredAmount.IsSingular() && !objectiveAmountType.Equals(ObjectiveAmountTypes.All) ? itemObject.ItemObjectSettings.DisplayName : itemObject.ItemObjectSettings.DisplayNamePlural;
                    }
                }
            }
            else if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificCategory) && ((int)objectCategory).IsPositive())
            {
                // Reached only when the category's integer value is positive. Other values keep
                // the generic noun.
                if (objectiveId)
                {
                    lastWord = objectCategory.ToString();
                }
                else
                {
                    GameManager.Instance.HandleManagerMethod<ItemManager>((ItemManager i) =>
                    {
                        lastWord = i.GetCategorySettings(objectCategory).GetDisplayName(requiredAmount.IsSingular() && !objectiveAmountType.Equals(ObjectiveAmountTypes.All));
                    });
                }
            }
        }

        //-- Start adding in extra information to the objective string if it is not for the id
        if (!objectiveId)
        {
            // The amount part comes right after the verb, before any theme, colour or rarity
            // words. The article is chosen from the final noun, not from those words.
            switch (objectiveAmountType)
            {
                case ObjectiveAmountTypes.SpecificAmount:
                    if (requiredAmount.IsSingular())
                    {
                        objectiveString.AppendFormat(" {0}", lastWord.StartsWithVowel() ? "an" : "a");
                    }
                    else
                    {
                        objectiveString.AppendFormat(" {0}", requiredAmount);
                    }
                    break;
                case ObjectiveAmountTypes.All:
                    objectiveString.Append(" all");
                    break;
            }
        }

        //-- If the object needs a specific type that adhere to certain settings, then these settings need to be added in before the word
        if (objectiveFilterType.Equals(ObjectiveFilterTypes.SpecificSettings))
        {
            // Qualifiers are appended in a fixed order: theme, colour, rarity, then the noun. The
            // text reads like "Place 3 <theme> themed <colour> <rarity> <noun>".
            if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificTheme))
            {
                string themeDisplayName = objectTheme.ToString();
                
                // Without a GameManager the raw enum name is shown.
                if (GameManager.Instance.Exists())
                {
                    GameManager.Instance.HandleManagerMethod<ThemeEventManager>((ThemeEventManager t) =>
                    {
                        themeDisplayName = t.GetThemeEvent(objectTheme).DisplayName;
                    });
                }

                if (objectiveId)
                {
                    objectiveString.AppendFormat(" {0}", objectTheme);
                }
                else
                {
                    objectiveString.AppendFormat(" {0} themed", themeDisplayName);
                }
            }

            if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificColor))
            {
                string colorName = objectColorType.ToString();

                if (GameManager.Instance.Exists())
                {
                    GameManager.Instance.HandleManagerMethod<ItemManager>((ItemManager i) =>
                    {
                        colorName = i.GetColorSettings(objectColorType).DisplayName;
                    });
                }
                
                if (objectiveId)
                {
                    objectiveString.AppendFormat(" {0}", objectColorType);
                }
                else
                {
                    objectiveString.AppendFormat(" {0}", colorName.ToLower());
                }
            }

            if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificRarity))
            {
                string objectRarityName = objectRarity.ToString();

                if (!objectiveId)
                {
                    GameManager.Instance.HandleManagerMethod<ItemManager>((ItemManager i) =>
                    {
                        objectRarityName = i.GetRaritySettings(objectRarity).DisplayName;
                    });
                }

                // IsEqual adds no suffix. The other filters give e.g. "<rarity> or higher".
                objectiveString.AppendFormat(" {0}{1}", objectRarityName.ToLower(), (rarityFilter.Equals(RarityFilters.IsEqual)) ? string.Empty : (rarityFilter.Equals(RarityFilters.IsEqualOrHigher) ? " or higher" : " or lower"));
            }
        }
        
        objectiveString.AppendFormat(" {0}", lastWord);
        
        // Strikethrough is applied only when BBcode is wanted and the objective is Completed or
        // TurnedIn.
        return (addBBcode && objectiveState >= ObjectiveStates.Completed) ? string.Format("[s]{0}[/s]", objectiveString.ToString()) : objectiveString.ToString();
    }

    /// <summary>
    /// Updates the replace objective as it requires special tasks to count the exact amount of objects in an interior
    /// </summary>
    public void UpdateObjective(Interior interior)
    {
        // Sets the target from the interior's initial layout. currentAmount is not changed here.
        int amount = 0;

        //-- Some objectives require the exact amount not only the current amount in an level which must be added up first
        if (objectiveType.Equals(ObjectiveTypes.Replace))
        {
            // Floors is tested before Wallpapers, so a category holding both flags counts floors.
            if (objectCategory.HasFlag(ItemCategorySettings.ObjectCategories.Floors))
            {
                amount = interior.LevelTemplate.NumberOfFloors;
            }
            else if (objectCategory.HasFlag(ItemCategorySettings.ObjectCategories.Wallpapers))
            {
                amount = interior.LevelTemplate.NumberOfWallpapers;
            }
            else
            {
                // Any other replace category needs a single replacement.
                amount = 1;
            }
        }
        else if (objectiveType.Equals(ObjectiveTypes.Place))
        {
            //We ignore the required amount but use this to setup the max amount needed for this objective
            amount = requiredAmount;
        }
        else
        {
            //-- Run through all the initial items on the interior and check which ones meet the requirements and state of this objective
            foreach (TemplateItemObject templateItemObject in interior.TemplateItemObjects)
            {
                // Only template items that pass the objective's filters are counted.
                ItemObjectSettings itemObjectSettings = templateItemObject.GetItemObjectSettings();

                if (!IsValid(itemObjectSettings))
                {
                    continue;
                }

                switch (objectiveType)
                {
                    case ObjectiveTypes.Move:
                        // Move and Rotate count every non-static item. Remove counts every
                        // destroyable one.
                        if (!templateItemObject.States.HasFlag(EntityObject.States.IsStatic))
                        {
                            amount++;
                        }
                        break;
                    case ObjectiveTypes.Remove:
                        if (templateItemObject.States.HasFlag(EntityObject.States.IsDestroyable))
                        {
                            amount++;
                        }
                        break;
                    case ObjectiveTypes.Rotate:
                        if (!templateItemObject.States.HasFlag(EntityObject.States.IsStatic))
                        {
                            amount++;
                        }
                        break;
                }
            }
        }

        // For All, the target is exactly the counted amount.
        if (objectiveAmountType.Equals(ObjectiveAmountTypes.All))
        {
            TargetAmount = amount;
        }
        else
        {
            // This overwrites the serialized requiredAmount on this instance, which also changes
            // the later display text. For Place, amount already equals requiredAmount, so it stays
            // the same.
            requiredAmount = requiredAmount.Max(amount);
            TargetAmount = requiredAmount;
        }
    }
    
    /// <summary>
    /// Updates the objective on the Interior based upon settings from the parameters
    /// </summary>
    public void UpdateObjective(ObjectiveTypes objectiveType, ObjectiveUpdateTypes updateType, ItemObjectSettings itemObjectSettings, int amount = 1, ItemObject itemObject = null)
    {
        // The parameter shadows the field, so "this." is required. Events of another type are
        // ignored.
        if (!this.objectiveType.Equals(objectiveType))
        {
            return;
        }

        //-- Check to see what settings exists in the objective and whether this item settings applies
        if (!IsValid(itemObjectSettings))
        {
            return;
        }

        int previousAmount = currentAmount;

        switch (updateType)
        {
            case ObjectiveUpdateTypes.Add:
                // A finished objective no longer accepts progress.
                if (objectiveState >= ObjectiveStates.Completed)
                {
                    return;
                }

                if (itemObject.Exists())
                {
                    // An item already tagged with this id was counted before and is not counted
                    // twice.
                    if (itemObject.ObjectiveIds.Contains(id))
                    {
                        return;
                    }
                }

                // The sum is bounded by targetAmount through Max, and the setter persists it.
                CurrentAmount = (currentAmount + amount).Max(targetAmount);

                if (itemObject.Exists())
                {
                    // The id is recorded on the item so a later Remove can be matched to this
                    // count.
                    itemObject.ObjectiveIds.SafelyAdd(id);
                    itemObject.UpdateObjectiveIdData();
                }
                break;
            case ObjectiveUpdateTypes.Remove:
                // Unlike Add, a Completed objective can lose progress; only TurnedIn is frozen.
                if (objectiveState.Equals(ObjectiveStates.TurnedIn))
                {
                    return;
                }

                if (itemObject.Exists())
                {
                    if (itemObject.ObjectiveIds.Contains(id))
                    {
                        itemObject.ObjectiveIds.SafelyRemove(id);
                        itemObject.UpdateObjectiveIdData();
                    }
                    else
                    {
                        // An untagged item never contributed, so removing it changes nothing. With
                        // no itemObject, the amount is removed unconditionally.
                        return;
                    }
                }

                // The result is bounded below at 0 through Min.
                CurrentAmount = (currentAmount - amount).Min(0);
                break;
        }

        //-- If the objective has been satisfied then set it to completed and send out notification otherwise just update
        if (currentAmount.Equals(targetAmount))
        {
            ObjectiveState = ObjectiveStates.Completed;
            newlyCompleted = true;

            //-- Show notification message bar
            UIManager.Instance.Get<NotificationMessageBar>().SetMessageWithQueueId("OBJECTIVE_COMPLETED", id, FormattedObjectiveString());

            //-- Update sidebar menu ratio once done
            UIManager.Instance.HandleAction<SidebarMenu>((SidebarMenu s) =>
            {
                s.UpdateProgressRatio();
            });

            //-- Set to show alert symbol that there is something to be seen
            UIManager.Instance.HandleAction<SidebarMenu>((SidebarMenu s) =>
            {
                s.SetExclamationMark(SidebarMenu.SidebarTabs.LevelSelectTab);
            });
        }
        else if (!previousAmount.Equals(currentAmount))
        {
            // Notifications fire only when the amount actually changed, so updates clipped at a
            // bound stay silent.
            ObjectiveState = ObjectiveStates.Updated;

            //-- Show notification message bar
            UIManager.Instance.Get<NotificationMessageBar>().SetMessageWithQueueId("OBJECTIVE_UPDATE", id, FormattedObjectiveString(), CurrentRatio);

            //-- Update sidebar menu ratio once done
            UIManager.Instance.HandleAction<SidebarMenu>((SidebarMenu s) =>
            {
                s.UpdateProgressRatio();
            });

            //-- Set to show alert symbol that there is something to be seen
            UIManager.Instance.HandleAction<SidebarMenu>((SidebarMenu s) =>
            {
                s.SetExclamationMark(SidebarMenu.SidebarTabs.LevelSelectTab);
            });
        }
    }

    /// <summary>
    /// Determines whether this instance is valid the specified itemObjectSettings objective filters.
    /// </summary>
    /// <returns><c>true</c> if this instance is valid the specified itemObjectSettings objective filters; otherwise, <c>false</c>.</returns>
    /// <param name="itemObjectSettings">Item object settings.</param>
    private bool IsValid(ItemObjectSettings itemObjectSettings)
    {
        // Without SpecificSettings every item qualifies.
        if (!objectiveFilterType.Equals(ObjectiveFilterTypes.SpecificSettings))
        {
            return true;
        }

        // A specific id makes the category, rarity, theme and colour filters irrelevant.
        if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificId))
        {
            if (!itemObjectSettings.Id.Equals(objectId))
            {
                return false;
            }
        }
        else
        {
            // The item's category must contain every flag of objectCategory. If objectCategory has
            // value 0, HasFlag is always true and the check passes.
            if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificCategory) && !itemObjectSettings.ObjectCategory.HasFlag(objectCategory))
            {
                return false;
            }

            if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificRarity))
            {
                // Higher and lower rely on the numeric order of the RaritySettings values.
                if ((rarityFilter.Equals(RarityFilters.IsEqual) && !itemObjectSettings.RaritySetting.Equals(objectRarity))
                    || (rarityFilter.Equals(RarityFilters.IsEqualOrLower) && itemObjectSettings.RaritySetting > objectRarity)
                    || (rarityFilter.Equals(RarityFilters.IsEqualOrHigher) && itemObjectSettings.RaritySetting < objectRarity))
                {
                    return false;
                }
            }


            if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificTheme) && !itemObjectSettings.Theme.Equals(objectTheme))
            {
                return false;
            }

            // Any one applied colour matching is enough.
            if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificColor) && !itemObjectSettings.AppliedColors.Contains(objectColorType))
            {
                return false;
            }
        }

        return true;
    }
    
    /// <summary>
    /// Updates the objective icon.
    /// </summary>
    /// <param name="objectPreview">Object preview.</param>
    /// <param name="iconSprite">Icon sprite.</param>
    public void UpdateObjectiveIcon(ItemObjectPreview objectPreview, UISprite iconSprite)
    {
        // Preview, icon and plus/minus markers are reset first, so nothing from a previous call
        // remains visible.
        objectPreview.Disable();
        iconSprite.gameObject.SetActive(true);
        iconSprite.spriteName = ItemManager.Instance.DefaultItemIconId;
        iconSprite.transform.FindChild("MinusIcon").gameObject.SetActive(false);
        iconSprite.transform.FindChild("PlusIcon").gameObject.SetActive(false);

        if (objectiveFilterType.Equals(ObjectiveFilterTypes.None))
        {
            iconSprite.spriteName = ItemManager.Instance.DefaultItemIconId;
        }
        else if(objectiveFilterType.Equals(ObjectiveFilterTypes.SpecificSettings))
        {
            // Branches are taken in the order id, category, theme, rarity. A colour-only filter
            // falls through to the default icon.
            if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificId))
            {                
                objectPreview.UpdateAppearance(ResourceManager.Instance.GetObject<ItemObject, ItemObjectSettings>(EntityObject.ObjectTypes.Item, objectId));
                objectPreview.Enable();
            }
            else if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificCategory))
            {
                iconSprite.spriteName = ItemManager.Instance.GetCategorySettings(objectCategory).ActiveIconId;
            }
            else if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificTheme))
            {
                iconSprite.spriteName = ThemeEventManager.Instance.GetThemeEventSprite(objectTheme);
            }
            else if (objectiveSettings.HasFlag(ObjectiveSettings.SpecificRarity))
            {
                iconSprite.spriteName = ItemManager.Instance.GetRaritySettings(objectRarity).RarityIconSpriteId;
                // Minus marks "or lower" and plus marks "or higher". Neither is shown for IsEqual.
                iconSprite.transform.FindChild("MinusIcon").gameObject.SetActive(rarityFilter.Equals(RarityFilters.IsEqualOrLower));
                iconSprite.transform.FindChild("PlusIcon").gameObject.SetActive(rarityFilter.Equals(RarityFilters.IsEqualOrHigher));
            }
            else
            {
                iconSprite.spriteName = ItemManager.Instance.DefaultItemIconId;
            }
        }

        // When the preview is not shown, the icon height is scaled to keep the atlas sprite's
        // aspect ratio at the current width. For example, width 64 with a 32x48 atlas sprite gives
        // height 96.
        if (!objectPreview.gameObject.activeSelf)
        {
            iconSprite.height = Mathf.RoundToInt(iconSprite.GetAtlasSprite().height * ((float)iconSprite.width / (float)iconSprite.GetAtlasSprite().width));
        }
        else
        {
            // The preview replaces the icon when it is shown.
            iconSprite.gameObject.SetActive(false);
        }
    }
}
