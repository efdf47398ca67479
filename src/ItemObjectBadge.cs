/*
 * Shows one inventory item as a badge, colouring its title, background and icons by the item's
 * state (locked, unlocked or available) and its rarity. It also turns a press into either placing
 * the item or opening its popup. One of the UpdateAppearance overloads stores the settings and
 * resource data. RefreshItemInformation then caches the current state, and UpdateItemInformation
 * hands off to the handler for that state. A press calls StartSelecting, which starts a hold
 * timer: letting go early calls StopSelecting, which opens the popup, while holding until the
 * timer ends places the item in the active interior.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

public class ItemObjectBadge : ItemBadge
{
    #region Variables
    [Tooltip("UILabel used for the item title")]
    [SerializeField]
    private UILabel itemTitleLabel;
    [Tooltip("UILabel used for the item amount")]
    [SerializeField]
    private UILabel itemAmountLabel;
    [Tooltip("ItemObject preview")]
    [SerializeField]
    private ItemObjectPreview itemPreviewObject;
    [Tooltip("Background of the item object")]
    [SerializeField]
    private UISprite itemObjectBackground;
    [Tooltip("Background of the title")]
    [SerializeField]
    private UISprite titleBackground;
    [Tooltip("Background correction of the title")]
    [SerializeField]
    private UISprite titleBackgroundCorrection;
    [Tooltip("Background shadow of the title")]
    [SerializeField]
    private UISprite titleBackgroundShadow;
    [SerializeField]
    [Tooltip("Plus icon used for feedback")]
    private UISprite plusIcon;
    [Tooltip("Lock icon used for feedback")]
    [SerializeField]
    private UISprite lockIcon;
    [Tooltip("Unlocked object sprite")]
    [SerializeField]
    private GameObject unlockedObjectSprite;
    [Tooltip("Exclamation mark object")]
    [SerializeField]
    private GameObject exclamationMarkObject;

    /// <summary>
    /// Seconds a press must last before Selecting tries to place the item; letting go sooner opens
    /// the popup instead. With the default of .35, a .4 second hold places the item.
    /// </summary>
    [Tooltip("Available time to select a tile")]
    [SerializeField]
    private float placeItemLimit = .35f;
    [Tooltip("Color of the available background")]
    [SerializeField]
    private Color availableBackgroundColor = Color.white;
    [Tooltip("Color of the unlocked background")]
    [SerializeField]
    private Color unlockedBackgroundColor = Color.white;

    private ResourceData resourceData;
    private InteriorTile interiorTile;
    [NonSerialized]
    private ItemObjectSettings itemObjectSettings;
    /// <summary>
    /// Non-null while the hold timer runs. StartSelecting ignores repeat presses while it is set,
    /// and StopSelecting does nothing while it is null.
    /// </summary>
    private Coroutine isSelecting;
    /// <summary>
    /// Holds the preview load in progress, which the settings overload stops before starting a new
    /// one.
    /// </summary>
    private Coroutine isLoading;
    /// <summary>
    /// Cached copy of the settings' state, set by RefreshItemInformation. BadgeState and the state
    /// handlers read this copy, while the input methods read the live state from the settings.
    /// </summary>
    private ItemObjectSettings.States state;
    /// <summary>
    /// Items of the same category, which Select filters to the non-locked ones for the popup. It is
    /// null when the caller passed none.
    /// </summary>
    private List<ItemObjectSettings> categoryObjectsReference;
    /// <summary>
    /// Passed to NewItem to decide whether an available item shows the exclamation mark.
    /// </summary>
    private ItemCategorySettings.ObjectCategories objectCategory;
    private InventoryObjectsView inventoryObjectsView;
    #endregion
    #region References & Properties
    public InventoryObjectsView InventoryObjectsView
    {
        set
        {
            inventoryObjectsView = value;
        }
    }
    public string CurrentId
    {
        get
        {
            // A hidden badge, or one with no settings yet, reports an empty id rather than a stale
            // one.
            return gameObject.activeSelf && itemObjectSettings.Exists() ? itemObjectSettings.Id : string.Empty;
        }
    }
    public override BadgeStates BadgeState
    {
        get
        {
            // Only the locked state makes a visible badge inactive. Because this reads the cached
            // state, the result can lag behind the settings until RefreshItemInformation runs
            // again.
            return gameObject.activeSelf && !state.Equals(ItemObjectSettings.States.IsLocked)
                ? BadgeStates.IsActive
                : BadgeStates.IsInactive;
        }
    }
    #endregion
    #region Formulas
    #endregion

    #region Enumeration
    #endregion

    public override void Initialize()
    {
        base.Initialize();

        // The preview is initialized here, before either UpdateAppearance overload passes it an
        // item or resets it.
        itemPreviewObject.Initialize();
    }

    #region Updates
    public void UpdateAppearance(ItemObject itemObject)
    {
        // A null or empty item leaves the badge exactly as it was.
        if (itemObject.IsNullOrEmpty())
        {
            return;
        }

        itemObjectSettings = itemObject.ItemObjectSettings;
        // This overload looks up the resource data by the item's id, while the settings overload
        // takes it from the settings' own ResourceObject.
        resourceData = RENVEVIAManagerInstance<ResourceManager>.Instance.GetObject(EntityObject.ObjectTypes.Item, itemObjectSettings.Id);

        RefreshItemInformation();
        itemPreviewObject.UpdateAppearance(itemObject);
        // This runs after the state handler. For an unlocked item it replaces the
        // unlockedBackgroundColor set by HandleUnlockedState with availableBackgroundColor. The
        // locked case only repeats the handler's hiding of the unlocked sprite.
        switch (state)
        {
            case ItemObjectSettings.States.IsUnlocked:
                if (itemObjectBackground.Exists())
                {
                    itemObjectBackground.color = availableBackgroundColor;
                }

                if (unlockedObjectSprite.Exists() && !unlockedObjectSprite.gameObject.activeSelf)
                {
                    unlockedObjectSprite.gameObject.SetActive(true);
                }
                break;
            case ItemObjectSettings.States.IsLocked:
                if (unlockedObjectSprite.Exists() && unlockedObjectSprite.gameObject.activeSelf)
                {
                    unlockedObjectSprite.gameObject.SetActive(false);
                }
                break;
        }
    }

    public void UpdateAppearance(ItemObjectSettings itemObjectSettings, List<ItemObjectSettings> categoryObjectsReference = null, ItemCategorySettings.ObjectCategories objectCategory = ItemCategorySettings.ObjectCategories.Unsorted)
    {
        // Stopping the earlier load first keeps a load started for the previous settings from
        // later writing into this preview.
        if (isLoading.Exists())
        {
            StopCoroutine(isLoading);
        }

        this.itemObjectSettings = itemObjectSettings;
        resourceData = itemObjectSettings.ResourceObject;
        this.categoryObjectsReference = categoryObjectsReference;
        this.objectCategory = objectCategory;

        RefreshItemInformation();
        // The preview is cleared at once and filled again when the load finishes. Locked items
        // start no load, so their preview stays empty.
        itemPreviewObject.Reset();
        if (!state.Equals(ItemObjectSettings.States.IsLocked))
        {
            // GetObjectAsync runs as a coroutine and hands the loaded ItemObject to the preview
            // through the callback.
            isLoading = StartCoroutine(resourceData.GetObjectAsync<ItemObject, ItemObjectSettings>(itemObjectSettings,
                (ItemObject i) => itemPreviewObject.UpdateAppearance(i)
                ));
        }
    }

    public void RefreshItemInformation()
    {
        // With no settings there is no state to read, so the badge keeps its current look.
        if (itemObjectSettings.IsNullOrEmpty())
        {
            return;
        }

        // The state is cached before the handler runs, so the first overload can branch on it
        // right after this call.
        state = itemObjectSettings.CurrentState;
        UpdateItemInformation();
    }

    public void UpdateItemInformation()
    {
        // Unlike RefreshItemInformation, this neither checks for missing settings nor reads the
        // state again, so it depends on an earlier refresh.
        ItemRaritySettings itemRaritySettings = RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings(itemObjectSettings.RaritySetting);

        // Any state other than these three changes nothing on the badge.
        switch (state)
        {
            case ItemObjectSettings.States.IsLocked:
                HandleLockedState(itemObjectSettings, itemRaritySettings);
                break;
            case ItemObjectSettings.States.IsUnlocked:
                HandleUnlockedState(itemObjectSettings, itemRaritySettings);
                break;
            case ItemObjectSettings.States.IsAvailable:
                HandleAvailableState(itemObjectSettings, itemRaritySettings);
                break;
        }
    }

    #region State Behaviours
    private void HandleLockedState(ItemObjectSettings itemObjectSettings, ItemRaritySettings itemRaritySettings)
    {
        if (itemTitleLabel.Exists())
        {
            itemTitleLabel.text = itemObjectSettings.DisplayName;
            // Half alpha dims the title of a locked item.
            itemTitleLabel.color = new Color(1f, 1f, 1f, .5f);
        }
        if (itemAmountLabel.Exists())
        {
            itemAmountLabel.text = string.Empty;
        }

        if (titleBackground.Exists() && titleBackgroundCorrection.Exists())
        {
            // The title background and its correction sprite are set only when both exist, and
            // they always get one shared colour.
            titleBackground.color = titleBackgroundCorrection.color = itemRaritySettings.InactiveBannerColor;
        }

        if (titleBackgroundShadow.Exists())
        {
            titleBackgroundShadow.color = itemRaritySettings.InactiveBannerShadowColor;
        }

        if (itemObjectBackground.Exists())
        {
            itemObjectBackground.color = itemRaritySettings.LockedBackgroundColor;
        }

        // In the locked state the lock icon is the only marker shown; the plus icon, unlocked
        // sprite and exclamation mark are all hidden.
        if (lockIcon.Exists())
        {
            lockIcon.color = itemRaritySettings.LockedIconColor;
            if (!lockIcon.gameObject.activeSelf)
            {
                lockIcon.gameObject.SetActive(true);
            }
        }

        if (plusIcon.Exists() && plusIcon.gameObject.activeSelf)
        {
            plusIcon.gameObject.SetActive(false);
        }

        if (unlockedObjectSprite.Exists() && unlockedObjectSprite.gameObject.activeSelf)
        {
            unlockedObjectSprite.gameObject.SetActive(false);
        }

        if (exclamationMarkObject.Exists())
        {
            exclamationMarkObject.SetActive(false);
        }
    }

    private void HandleUnlockedState(ItemObjectSettings itemObjectSettings, ItemRaritySettings itemRaritySettings)
    {
        if (itemTitleLabel.Exists())
        {
            itemTitleLabel.text = itemObjectSettings.DisplayName;
            itemTitleLabel.color = Color.white;
        }
        if (itemAmountLabel.Exists())
        {
            itemAmountLabel.text = string.Empty;
        }

        if (titleBackground.Exists() && titleBackgroundCorrection.Exists())
        {
            titleBackground.color = titleBackgroundCorrection.color = itemRaritySettings.BannerColor;
        }

        if (titleBackgroundShadow.Exists())
        {
            titleBackgroundShadow.color = itemRaritySettings.BannerShadowColor;
        }

        if (itemObjectBackground.Exists())
        {
            itemObjectBackground.color = unlockedBackgroundColor;
        }

        if (lockIcon.Exists() && lockIcon.gameObject.activeSelf)
        {
            lockIcon.gameObject.SetActive(false);
        }

        if (plusIcon.Exists())
        {
            // The plus icon takes the rarity's inactive banner colour.
            plusIcon.color = itemRaritySettings.InactiveBannerColor;
            if (!plusIcon.gameObject.activeSelf)
            {
                plusIcon.gameObject.SetActive(true);
            }
        }

        // An unlocked item shows the plus icon and the unlocked sprite, and no lock.
        if (unlockedObjectSprite.Exists() && !unlockedObjectSprite.gameObject.activeSelf)
        {
            unlockedObjectSprite.gameObject.SetActive(true);
        }

        if (exclamationMarkObject.Exists())
        {
            exclamationMarkObject.SetActive(false);
        }
    }

    private void HandleAvailableState(ItemObjectSettings itemObjectSettings, ItemRaritySettings itemRaritySettings)
    {
        if (itemTitleLabel.Exists())
        {
            itemTitleLabel.text = itemObjectSettings.DisplayName;
            itemTitleLabel.color = Color.white;
        }
        if (itemAmountLabel.Exists())
        {
            // Only the available state can show an amount, and only when IsSingular is false; the
            // locked and unlocked handlers always blank this label.
            itemAmountLabel.text = itemObjectSettings.CurrentAmount.IsSingular() ? string.Empty : itemObjectSettings.CurrentAmount.ToString();
        }

        if (titleBackground.Exists() && titleBackgroundCorrection.Exists())
        {
            titleBackground.color = titleBackgroundCorrection.color = itemRaritySettings.BannerColor;
        }

        if (titleBackgroundShadow.Exists())
        {
            titleBackgroundShadow.color = itemRaritySettings.BannerShadowColor;
        }

        if (itemObjectBackground.Exists())
        {
            // Available items hide the lock, plus and unlocked markers, so only the title, amount
            // and possibly the exclamation mark stand out.
            itemObjectBackground.color = availableBackgroundColor;
        }

        if (lockIcon.Exists() && lockIcon.gameObject.activeSelf)
        {
            lockIcon.gameObject.SetActive(false);
        }

        if (plusIcon.Exists() && plusIcon.gameObject.activeSelf)
        {
            plusIcon.gameObject.SetActive(false);
        }

        if (unlockedObjectSprite.Exists() && unlockedObjectSprite.gameObject.activeSelf)
        {
            unlockedObjectSprite.gameObject.SetActive(false);
        }

        if (exclamationMarkObject.Exists())
        {
            // NewItem decides the mark for the category that was passed to the settings overload,
            // which is Unsorted by default.
            exclamationMarkObject.gameObject.SetActive(itemObjectSettings.NewItem(objectCategory));
        }
    }
    #endregion
    #endregion

    #region Inputs
    public void StartSelecting()
    {
        // A running timer means this press is already being tracked, so a second call does not
        // restart it.
        if (isSelecting.Exists())
        {
            return;
        }

        isSelecting = StartCoroutine(Selecting());
    }

    private IEnumerator Selecting()
    {
        float elapsed = 0f;
        // Adds up frame time until the hold limit is reached. For example, with .35 and frames of
        // .1 seconds, the loop ends after four frames, at .4.
        while (elapsed < placeItemLimit)
        {
            yield return null;
            elapsed += Time.deltaTime;
        }

        // The handle is cleared before placing, so a StopSelecting that comes later finds no timer
        // and opens no popup.
        isSelecting = null;
        // Placement needs the interior view, an available item and a valid spot in the active
        // interior. Otherwise the hold ends with no action.
        if (RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView) && itemObjectSettings.CurrentState.Equals(ItemObjectSettings.States.IsAvailable)
            && RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.IsValidPlacableObject(itemObjectSettings, true))
        {
            ItemObject itemObject = resourceData.GetObject<ItemObject, ItemObjectSettings>(itemObjectSettings);
            // The state and view test runs again on the newly built item. If it fails, the
            // interior view gets a null target tile.
            InteriorTile targetInteriorTile = itemObject.ItemObjectSettings.CurrentState.Equals(ItemObjectSettings.States.IsAvailable) && RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView)
                ? RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.GetAvailableInteriorTile(itemObject)
                : null;
            RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorView>(i => i.CreateItemObject(itemObject, targetInteriorTile, true));
            // The sidebar tab closes once the item has been handed to the interior view.
            RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(s => s.CloseTab());
        }

        yield break;
    }

    #region Specific
    public void OpenActiveItemPopup()
    {
        // Locked items get the popup with the default of no button flags. All other items get
        // place, buy and sell.
        if (itemObjectSettings.CurrentState.Equals(ItemObjectSettings.States.IsLocked))
        {
            Select();
        }
        else
        {
            Select(ItemPopupMessage.ButtonTypes.PlaceButton | ItemPopupMessage.ButtonTypes.BuyButton | ItemPopupMessage.ButtonTypes.SellButton);
        }
    }

    public void Select(ItemPopupMessage.ButtonTypes buttonTypes = 0, bool forcedInactive = false)
    {
        // Only the non-locked items of the category go to the popup. A reference that is not
        // filled gives an empty list.
        List<ItemObjectSettings> categoryObjectsReferenceDefined = categoryObjectsReference.IsFilled() ? categoryObjectsReference.FindAll(o => !o.CurrentState.Equals(ItemObjectSettings.States.IsLocked)) : new List<ItemObjectSettings>();
        // Each call builds a new ItemObject from the resource data for the popup.
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<ItemPopupMessage>(p => p.UpdateAppearance(resourceData.GetObject<ItemObject, ItemObjectSettings>(itemObjectSettings), buttonTypes, forcedInactive, categoryObjectsReferenceDefined, false, inventoryObjectsView));
    }

    public void StopSelecting()
    {
        // This returns when the hold has already finished or never started. For a locked item it
        // also returns and leaves the timer running, and Selecting then does nothing because it
        // needs the available state.
        if (isSelecting.IsNullOrEmpty() || itemObjectSettings.CurrentState.Equals(ItemObjectSettings.States.IsLocked))
        {
            return;
        }

        // With no active interior there is nowhere to place the item, so the popup offers only buy
        // and sell.
        if (RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.IsNullOrEmpty())
        {
            Select(ItemPopupMessage.ButtonTypes.BuyButton | ItemPopupMessage.ButtonTypes.SellButton);
        }
        else
        {
            Select(ItemPopupMessage.ButtonTypes.PlaceButton | ItemPopupMessage.ButtonTypes.BuyButton | ItemPopupMessage.ButtonTypes.SellButton);
        }
        // Stopping the timer after the popup opens keeps the same press from also placing the
        // item.
        StopCoroutine(isSelecting);
        isSelecting = null;
    }
    #endregion
    #endregion
}
