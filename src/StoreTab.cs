/*
 * Sidebar tab for the store, holding three sub-tabs (purchase, currency and inventory), each with
 * a header button and a content panel. Initialize loads both prefabs for every StoreTabTypes value
 * and keeps them in dictionaries keyed by type. It disables the content panels and then the tab
 * itself. UpdateStoreTabButton is where the active sub-tab changes: it turns the current button
 * and panel off before turning the new ones on. Refresh hides or shows the inventory button from
 * the unopened pack amount, and falls back to the purchase tab if the inventory tab was active
 * when its button is hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreTab : SidebarTab
{
    #region Enums

    public enum StoreTabTypes
    {
        PurchaseTab,
        CurrencyTab,
        InventoryTab
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Defaults to PurchaseTab, the first enum value, and Enable reopens whichever sub-tab was last
    /// active.
    /// </summary>
    private StoreTabTypes currentActiveTab;

    private Dictionary<StoreTabTypes, StoreTabButton> storeTabButtons = new Dictionary<StoreTabTypes, StoreTabButton>();
    private Dictionary<StoreTabTypes, StoreTabContent> storeTabs = new Dictionary<StoreTabTypes, StoreTabContent>();

    private UITable tabTable;
    private Transform contentHolder;

    #endregion

    #region Public Methods

    public override void Initialize(int sidebarWidth)
    {
        base.Initialize();

        tabTable = base.transform.FindChild("StoreHeader/HeaderTabs/Table").GetComponent<UITable>();
        contentHolder = base.transform.FindChild("StoreContent");

        foreach (StoreTabTypes storeTabType in Enum.GetValues(typeof(StoreTabTypes)))
        {
            CreateStoreTabElement(storeTabType, "Content", "Content", contentHolder, storeTabs, true);
            CreateStoreTabElement(storeTabType, "Buttons", "Button", tabTable.transform, storeTabButtons, false);
        }

        tabTable.repositionNow = true;

        // The overlay height grows in whole steps of 128: 176 extra units give CeilToInt(1.375) =
        // 2, so 256 is added.
        base.transform.FindChild("WhiteOverlaySprite").GetComponent<UISprite>().height += Mathf.CeilToInt((RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.manualHeight - RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.originalHeight) / 128f) * 128;

        Disable();
    }

    private void CreateStoreTabElement<T>(StoreTabTypes storeTabType, string pathType, string objectType, Transform parentTransform, Dictionary<StoreTabTypes, T> objectDictionary, bool disableObject = false) where T : UIObject
    {
        // The path is built from the type and kind, so the CurrencyTab content loads
        // Prefabs/Objects/Menus/Tabs/StoreTab/StoreTabContent/StoreCurrencyTabContent.
        T objectResource = Resources.Load<T>(string.Format("Prefabs/Objects/Menus/Tabs/StoreTab/StoreTab{1}/Store{0}{2}", storeTabType, pathType, objectType));

        T objectInstance = InstantiateUIObject(objectResource, parentTransform, objectResource.name, delegate (T o)
        {
            // Calls the parameterless Initialize, so each content or button override runs here.
            o.Initialize();
        }, false);

        objectDictionary.Add(storeTabType, objectInstance);

        if (disableObject)
        {
            objectInstance.Disable();
        }
    }

    public override void Enable()
    {
        base.Enable();

        Refresh();

        // forceUpdate is needed because the target is already currentActiveTab, and it re-enables
        // the panel that Initialize left disabled.
        UpdateStoreTabButton(storeTabButtons[currentActiveTab], currentActiveTab, true);

        // In interior view the content shifts left by half the close button's width; otherwise it
        // sits at x 0.
        contentHolder.localPosition = new Vector3(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView) ? RENVEVIAManagerInstance<UIManager>.Instance.Get<SidebarMenu>().CloseButtonWidth * -0.5f : 0f, contentHolder.localPosition.y, contentHolder.localPosition.z);
    }

    public override void Refresh()
    {
        if (RENVEVIAManagerInstance<BoosterPackManager>.Instance.UnopenedBoosterPackAmount.IsNeutral())
        {
            ((StoreInventoryTabButton)storeTabButtons[StoreTabTypes.InventoryTab]).Disable();

            // The inventory panel cannot stay shown once its button is disabled, so the view
            // switches to the purchase tab.
            if (currentActiveTab.Equals(StoreTabTypes.InventoryTab))
            {
                UpdateStoreTabButton(storeTabButtons[StoreTabTypes.PurchaseTab], StoreTabTypes.PurchaseTab, true);
            }
        }
        else
        {
            ((StoreInventoryTabButton)storeTabButtons[StoreTabTypes.InventoryTab]).Enable();
            ((StoreInventoryTabButton)storeTabButtons[StoreTabTypes.InventoryTab]).UpdateAmount(RENVEVIAManagerInstance<BoosterPackManager>.Instance.UnopenedBoosterPackAmount);

            tabTable.repositionNow = true;
        }
    }

    public void UpdateStoreTabButton(StoreTabButton storeTabButton, StoreTabTypes storeTabType, bool forceUpdate = false)
    {
        // Selecting the tab that is already active does nothing unless forced.
        if (!forceUpdate && storeTabType.Equals(currentActiveTab))
        {
            return;
        }

        // The old button and panel are turned off before currentActiveTab changes. When the same
        // tab is forced, it is disabled and then re-enabled, which reruns that panel's Enable
        // refresh.
        storeTabButtons[currentActiveTab].UpdateState(false);
        storeTabs[currentActiveTab].Disable();

        currentActiveTab = storeTabType;

        storeTabButtons[currentActiveTab].UpdateState(true);
        storeTabs[currentActiveTab].Enable();
    }

    public void SetPearlsTab()
    {
        UpdateStoreTabButton(storeTabButtons[StoreTabTypes.CurrencyTab], StoreTabTypes.CurrencyTab, true);
    }

    #endregion
}
