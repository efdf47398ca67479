/*
 * Shows a popup for one item: title, description, theme, category, rarity, amount, color swatches
 * and a preview object, plus action buttons chosen by a flags mask. Initialize caches the buttons
 * found under ItemPopup/Buttons, builds one color option per color the ItemManager reports, and
 * initializes the preview; it must run before UpdateAppearance. UpdateAppearance stores the item
 * and its context in fields that the Purchase, Sell, Place, Remove, Store, Next and Previous
 * handlers read later. Purchase and sell call it again with refreshOnly set, so only the
 * state-dependent parts are redrawn; Next and Previous load a neighbouring item from the category
 * list asynchronously and do a full update.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Custom component for item opup messages
/// </summary>
public class ItemPopupMessage : Message {
    /// <summary>
    /// Each value is a distinct bit, so several buttons combine into one mask, e.g. PlaceButton |
    /// SellButton = 1 + 4 = 5. The names double as child object names, because CacheButtons looks
    /// children up by each value's string form.
    /// </summary>
    [System.Flags]
    public enum ButtonTypes { PlaceButton = (1 << 0), BuyButton = (1 << 1), SellButton = (1 << 2), RemoveButton = (1 << 3), StoreButton = (1 << 4), GiftButton = (1 << 5) }

    [SerializeField][Tooltip("UILabel used for the item title")]
    private UILabel itemTitleLabel = null;
    [SerializeField][Tooltip("Content for the information")]
    private Transform itemInformationContent = null;
    [SerializeField][Tooltip("UILabel used for the item theme")]
    private UILabel itemThemeLabel = null;
    [SerializeField][Tooltip("UILabel used for the item category")]
    private UILabel itemCategoryLabel = null;
    [SerializeField][Tooltip("UILabel used for the item description")]
    private UILabel itemDescriptionLabel = null;
    [SerializeField][Tooltip("UILabel used for the item amount")]
    private UILabel itemAmountLabel = null;
    [SerializeField][Tooltip("UILabel used for the item rarity")]
    private UILabel itemRarityLabel = null;
    [SerializeField][Tooltip("UISprite used for the item rarity icon")]
    private UISprite itemRarityIcon = null;
    [SerializeField][Tooltip("Background of the title")]
    private UISprite titleBackground = null;
    [SerializeField][Tooltip("Background correction of the title")]
    private UISprite titleBackgroundCorrection = null;
    [SerializeField][Tooltip("Inactive overlay used if no items left")]
    private GameObject inactiveOverlay = null;
    [SerializeField][Tooltip("Next item button")]
    private Button nextItemButton = null;
    [SerializeField][Tooltip("Previous item button")]
    private Button previousItemButton = null;
    [SerializeField][Tooltip("ItemObject preview")]
    private ItemObjectPreview itemPreviewObject = null;

    /// <summary>
    /// Total width shared by the visible buttons; it is divided by the number of set flags, so
    /// three buttons get 960 / 3 = 320 each and six get 160.
    /// </summary>
    private int baseButtonWidth = 960;

    /// <summary>
    /// Holds only the button types that have a matching child object; ButtonActive and UpdateButton
    /// check ContainsKey, so types without a child are ignored.
    /// </summary>
    private Dictionary<ButtonTypes, Button> buttons = new Dictionary<ButtonTypes, Button>();
    private UIGrid buttonGrid = null;
    private UIGrid colorGrid = null;
    /// <summary>
    /// Pool sized to the ItemManager's available color count; the item settings' UpdateGraphics
    /// receives this list to show and color the swatches.
    /// </summary>
    private List<ItemColorOption> itemColors = new List<ItemColorOption>();

    /// <summary>
    /// Context from the last UpdateAppearance call. The action handlers and the refresh calls pass
    /// these back in, so a purchase or a next-item step keeps the same mask, inactive flag,
    /// category list and inventory view.
    /// </summary>
    private InventoryObjectsView inventoryObjectsView = null;
    private ItemObject itemObject = null;
    private ButtonTypes availableButtons = default(ButtonTypes);
    private List<ItemObjectSettings> categoryObjectsReference = null;
    /// <summary>
    /// When true, every shown button is drawn Inactive whatever the item's own conditions are; see
    /// UpdateButton.
    /// </summary>
    private bool forcedInactive = false;
    /// <summary>
    /// Non-null only when the place conditions in UpdateAppearance hold; it decides whether the
    /// place button is active and is handed to the interior view by PlaceItem.
    /// </summary>
    private InteriorTile targetInteriorTile = null;

    /// <summary>
    /// Guards every action handler: a click does nothing unless the button was cached and reports
    /// IsActive.
    /// </summary>
    private bool ButtonActive(ButtonTypes buttonType) {
        return buttons.ContainsKey(buttonType) && buttons[buttonType].IsActive;
    }

    /// <summary>
    /// Initialize this instance
    /// </summary>
    public override void Initialize() {
        // Buttons, color options and the preview must exist before UpdateAppearance uses them, so
        // this order runs once at setup.
        base.Initialize();

        CacheButtons();
        CreateColors();
        CreatePreview();
    }

    /// <summary>
    /// Disables this instance
    /// </summary>
    public override void Disable() {
        base.Disable();

        // Puts the sidebar's player info on layer 9; UpdateAppearance moves it to this popup's
        // layer while the buy button shows.
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>((sidebar) => {
            sidebar.SetPlayerInfoLayer(9);
        });
    }

    /// <summary>
    /// Cache the buttons
    /// </summary>
    private void CacheButtons() {
        // string.Format uses each value's name, so BuyButton is looked up as
        // ItemPopup/Buttons/BuyButton; children that are not found are skipped instead of being
        // stored.
        foreach (var button in System.Enum.GetValues(typeof(ButtonTypes))) {
            Transform buttonTransform = transform.Find(string.Format("ItemPopup/Buttons/{0}", button));

            if (buttonTransform.IsNullOrEmpty()) {
                continue;
            }

            buttons.Add((ButtonTypes)button, buttonTransform.GetComponent<Button>());
        }

        // The grid that lays out the buttons; UpdateAppearance sets its cellWidth and asks it to
        // reposition.
        buttonGrid = transform.Find("ItemPopup/Buttons").GetComponent<UIGrid>();
    }

    /// <summary>
    /// Create the item color options
    /// </summary>
    private void CreateColors() {
        colorGrid = transform.Find("ItemPopup/InformationArea/Colors/Grid").GetComponent<UIGrid>();

        ItemColorOption itemColorOptionPrefab = Resources.Load<ItemColorOption>("Prefabs/Objects/Messages/Objects/ItemColorOption");
        int maxItemColors = RENVEVIAManagerInstance<ItemManager>.Instance.AvailableColors.List.Count;

        // Tops the pool up until it holds one option per available color, so a partly filled list
        // only gets the missing ones.
        while(itemColors.Count < maxItemColors) {
            // The number passed to FormatId counts down: with 8 colors the first option gets 8 and
            // the last gets 1.
            ItemColorOption itemColorOption = this.InstantiateUIObject<ItemColorOption>(itemColorOptionPrefab, colorGrid.transform, (maxItemColors - itemColors.Count).FormatId("ItemColorOptions"), (itemColor) => {
                itemColor.Initialize();
            });

            itemColors.Add(itemColorOption);
            // Each new option starts disabled, which shows its Inactive child, until the item
            // graphics update it.
            itemColorOption.Disable();
        }
    }

    /// <summary>
    /// Creates the preview
    /// </summary>
    private void CreatePreview() {
        itemPreviewObject.Initialize();
    }

    /// <summary>
    /// Initializes the popup with item settings
    /// </summary>
    /// <param name="itemObject">Item object</param>
    /// <param name="availableButtons">Available buttons</param>
    /// <param name="forcedInactive">Toggles force inactive state for the buttons</param>
    /// <param name="categoryObjectsReference">Object reference list</param>
    /// <param name="inventoryObjectsView">Inventory objects view reference</param>
    public void UpdateAppearance(ItemObject itemObject, ButtonTypes availableButtons, bool forcedInactive = false, List<ItemObjectSettings> categoryObjectsReference = null, bool refreshOnly = false, InventoryObjectsView inventoryObjectsView = null) {
        // A null or empty item leaves the popup and its stored context untouched.
        if (itemObject.IsNullOrEmpty()) {
            return;
        }

        // Stored first, so the rest of this method and any later action handler work on this item
        // and context.
        this.itemObject = itemObject;
        this.availableButtons = availableButtons;
        this.forcedInactive = forcedInactive;
        this.categoryObjectsReference = categoryObjectsReference;
        this.inventoryObjectsView = inventoryObjectsView;

        // Full redraw of the static information, preview, navigation arrows and badge. With
        // refreshOnly only the code after this block runs, which covers the state that purchases
        // and sales change.
        if (!refreshOnly) {
            itemObject.ItemObjectSettings.UpdateGraphics(itemTitleLabel, itemDescriptionLabel, itemColors);
            // Offsets the information content's y by one color-grid cell height when the item has
            // more than five applied colors (six colors give cellHeight); otherwise y is set to 0.
            itemInformationContent.localPosition = new Vector3(itemInformationContent.localPosition.x, (itemObject.ItemObjectSettings.AppliedColors.IsFilled() && itemObject.ItemObjectSettings.AppliedColors.Count > 5) ? colorGrid.cellHeight : 0, itemInformationContent.localPosition.z);
            RENVEVIAManagerInstance<ThemeEventManager>.Instance.GetThemeEvent(itemObject.ItemObjectSettings.Theme).UpdateGraphics(itemThemeLabel);
            itemCategoryLabel.text = RENVEVIAManagerInstance<ItemManager>.Instance.GetDisplayNameFromCategories(itemObject.ItemObjectSettings.ObjectCategory);
            RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings(itemObject.ItemObjectSettings.RaritySetting).UpdateGraphics(itemRarityLabel, itemRarityIcon, titleBackground, titleBackgroundCorrection);
            itemPreviewObject.UpdateAppearance(itemObject);

            // The arrows only show when a category list was given; their Active or Inactive state
            // is set further down on every call.
            nextItemButton.gameObject.SetActive(categoryObjectsReference.IsFilled());
            previousItemButton.gameObject.SetActive(categoryObjectsReference.IsFilled());

            if (inventoryObjectsView.Exists()) {
                inventoryObjectsView.RefreshBadge(itemObject.ItemObjectSettings.Id);
            }

            // Shows this popup through the UIManager, only on full updates, so refreshes after a
            // purchase or sale do not show it again.
            RENVEVIAManagerInstance<UIManager>.Instance.Set<ItemPopupMessage>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable);
        }

        // A place target is looked up only when the item is available, the place flag is in the
        // mask and the game is in interior view; otherwise it is null and the place button becomes
        // inactive.
        this.targetInteriorTile = (itemObject.ItemObjectSettings.CurrentState.Equals(ItemObjectSettings.States.IsAvailable) && availableButtons.HasFlag(ButtonTypes.PlaceButton) && RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView)) ? RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.GetAvailableInteriorTile(itemObject): null;

        // The first item in the list makes previous inactive and the last makes next inactive; a
        // one-item list makes both inactive.
        if (categoryObjectsReference.IsFilled()) {
            previousItemButton.UpdateState(itemObject.ItemObjectSettings.Equals(categoryObjectsReference.First()) ? Button.States.Inactive : Button.States.Active);
            nextItemButton.UpdateState(itemObject.ItemObjectSettings.Equals(categoryObjectsReference.Last()) ? Button.States.Inactive : Button.States.Active);
        }

        // The amount text appears only for counts above one, so an amount of 1 shows nothing; the
        // overlay shows when IsPositive is false, as at zero.
        itemAmountLabel.text = (itemObject.ItemObjectSettings.CurrentAmount > 1) ? itemObject.ItemObjectSettings.CurrentAmount.ToString() : string.Empty;
        inactiveOverlay.SetActive(!itemObject.ItemObjectSettings.CurrentAmount.IsPositive());

        // Each call pairs a button with the item condition that enables it; Buy and Sell also pass
        // their price and condition to the CurrencyButton.
        UpdateButton(ButtonTypes.PlaceButton, targetInteriorTile.Exists());
        UpdateButton(ButtonTypes.BuyButton, itemObject.IsPurchasable, (b) => {
            (b as CurrencyButton).UpdateGraphics(itemObject.ItemObjectSettings.PurchasePrice, itemObject.IsPurchasable);
        });
        UpdateButton(ButtonTypes.SellButton, itemObject.IsSalable, (b) => {
            (b as CurrencyButton).UpdateGraphics(itemObject.ItemObjectSettings.SellPrice, itemObject.IsSalable);
        });
        UpdateButton(ButtonTypes.RemoveButton, itemObject.IsDestroyable);
        UpdateButton(ButtonTypes.StoreButton, itemObject.IsStorable);

        // With Buy and Sell set, two flags give 960 / 2 = 480 per cell; an empty mask falls back
        // to the full 960.
        int buttonAmount = availableButtons.GetFlagCount();

        buttonGrid.cellWidth = (buttonAmount.IsPositive()) ? baseButtonWidth / buttonAmount : baseButtonWidth;
        buttonGrid.repositionNow = true;

        // While the buy button shows, the sidebar's player info moves to this popup's layer;
        // Disable sets it to layer 9.
        if (buttons[ButtonTypes.BuyButton].gameObject.activeSelf) {
            RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>((sidebar) => {
                sidebar.SetPlayerInfoLayer(this.gameObject.layer);
            });
        }
    }

    /// <summary>
    /// Updates a button state and click action
    /// </summary>
    private void UpdateButton(ButtonTypes buttonType, bool isActive, System.Action<Button> buttonAction = null) {
        // Types with no cached button are skipped. A button shows only if its flag is in the mask,
        // and is then Active only when not forced inactive and its condition holds.
        if (!buttons.ContainsKey(buttonType)) {
            return;
        }

        bool buttonInUse = availableButtons.HasFlag(buttonType);

        buttons[buttonType].gameObject.SetActive(buttonInUse);

        if (buttonInUse) {
            buttons[buttonType].UpdateState(!forcedInactive && isActive ? Button.States.Active : Button.States.Inactive);
            // Same share as the grid cell, e.g. 960 / 3 = 320; the flag count is at least one here
            // because this button's own flag is set.
            buttons[buttonType].ResizeButton(baseButtonWidth / availableButtons.GetFlagCount());

            // The callback runs only for buttons that are shown.
            if (buttonAction.Exists()) {
                buttonAction(buttons[buttonType]);
            }
        }
    }

    /// <summary>
    /// Purchases the item
    /// </summary>
    public void PurchaseItem() {
        if (!ButtonActive(ButtonTypes.BuyButton)) {
            return;
        }

        // Gems are charged through HandleTransaction; only when it returns true is the object
        // marked purchased and the popup refreshed with the same context.
        if (RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.HandleTransaction(PlayerCurrency.CurrencyTypes.Gems, itemObject.ItemObjectSettings.PurchasePrice, "purchaseItem", itemObject.ItemObjectSettings.Id, "PURCHASE")) {
            itemObject.ItemObjectSettings.PurchaseObject();
            UpdateAppearance(itemObject, availableButtons, forcedInactive, categoryObjectsReference, true, inventoryObjectsView);

            // The refreshOnly update skips the badge, so it is refreshed here.
            if (inventoryObjectsView.Exists()) {
                inventoryObjectsView.RefreshBadge(itemObject.ItemObjectSettings.Id);
            }
        }
    }

    /// <summary>
    /// Sells the item
    /// </summary>
    public void SellItem() {
        if (!ButtonActive(ButtonTypes.SellButton)) {
            return;
        }

        // Gems are credited first, with no result checked, then the object is sold and the popup
        // refreshed with refreshOnly.
        RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.AddCurrency(PlayerCurrency.CurrencyTypes.Gems, itemObject.ItemObjectSettings.SellPrice, "sellItem", itemObject.ItemObjectSettings.Id, "COLLECT_GEMS");
        itemObject.ItemObjectSettings.SellObject();
        UpdateAppearance(itemObject, availableButtons, forcedInactive, categoryObjectsReference, true, inventoryObjectsView);

        // The refreshOnly update skips the badge, so it is refreshed here.
        if (inventoryObjectsView.Exists()) {
            inventoryObjectsView.RefreshBadge(itemObject.ItemObjectSettings.Id);
        }
    }

    /// <summary>
    /// Places the item
    /// </summary>
    public void PlaceItem() {
        if (!ButtonActive(ButtonTypes.PlaceButton)) {
            return;
        }

        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorView>((interiorView) => {
            // Uses the tile stored by UpdateAppearance; the sidebar tab and this popup close
            // afterwards.
            interiorView.CreateItemObject(itemObject, targetInteriorTile);
        });

        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>((sidebarMenu) => {
            sidebarMenu.CloseTab();
        });

        Close();
    }

    /// <summary>
    /// Removes the item
    /// </summary>
    public void RemoveItem() {
        if (!ButtonActive(ButtonTypes.RemoveButton)) {
            return;
        }

        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorView>((view) => {
            // Acts on the interior view's current object, not on the item held by this popup.
            view.RemoveCurrentObject();
        });

        Close();
    }

    /// <summary>
    /// Stores the item
    /// </summary>
    public void StoreItem() {
        if (!ButtonActive(ButtonTypes.StoreButton)) {
            return;
        }

        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorView>((view) => {
            // Acts on the interior view's current object, not on the item held by this popup.
            view.StoreCurrentObject();
        });

        Close();
    }

    /// <summary>
    /// Switches to the next item
    /// </summary>
    public void NextItem() {
        // The next button is only active when a category list exists and the current item is not
        // its last entry.
        if (!nextItemButton.IsActive) {
            return;
        }

        // Takes the entry after the current item's index in the category list.
        ItemObjectSettings nextItemSettings = categoryObjectsReference[categoryObjectsReference.FindIndex((i) => {
            return i.Equals(itemObject.ItemObjectSettings);
        }) + 1];

        // Loads the neighbour in a coroutine on this component; the callback does a full update
        // that keeps the mask, inactive flag, list and view.
        StartCoroutine(RENVEVIAManagerInstance<ResourceManager>.Instance.GetObject(EntityObject.ObjectTypes.Item, nextItemSettings.Id).GetObjectAsync<ItemObject, ItemObjectSettings>(nextItemSettings, (objectEntity) => {
            UpdateAppearance(objectEntity, availableButtons, forcedInactive, categoryObjectsReference, false, inventoryObjectsView);
        }));
    }

    /// <summary>
    /// Switches to the previous item
    /// </summary>
    public void PreviousItem() {
        // The previous button is only active when a category list exists and the current item is
        // not its first entry.
        if (!previousItemButton.IsActive) {
            return;
        }

        // Takes the entry before the current item's index in the category list.
        ItemObjectSettings previousItemSettings = categoryObjectsReference[categoryObjectsReference.FindIndex((i) => {
            return i.Equals(itemObject.ItemObjectSettings);
        }) - 1];

        // Loads the neighbour in a coroutine on this component; the callback does a full update
        // that keeps the mask, inactive flag, list and view.
        StartCoroutine(RENVEVIAManagerInstance<ResourceManager>.Instance.GetObject(EntityObject.ObjectTypes.Item, previousItemSettings.Id).GetObjectAsync<ItemObject, ItemObjectSettings>(previousItemSettings, (objectEntity) => {
            UpdateAppearance(objectEntity, availableButtons, forcedInactive, categoryObjectsReference, false, inventoryObjectsView);
        }));
    }
}
