/*
 * Runs the currency tab of the store. It shows one CurrencyPurchaseObject per currency purchase in
 * InAppPurchaseManager, a description label and one purchase button per purchase type. Initialize
 * finds the buttons and builds the purchase objects. Each Enable refreshes the objects from the
 * manager's list in order and reselects the remembered index. UpdateInformation is reached both
 * from Enable and from a clicked purchase object; it restyles the objects, shows the description
 * and leaves only the button matching the purchase's type active.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreCurrencyTabContent : StoreTabContent
{
    #region Serialize Fields

    /// <summary>
    /// Root scale applied to the selected purchase object, while every other object stays at 1.
    /// </summary>
    [Tooltip("Scale factor used for the selected object")]
    [SerializeField]
    private float selectedScale = 1.2f;

    #endregion

    #region Private Fields

    private UILabel descriptionLabel;

    private UIGrid buttonsGrid;

    /// <summary>
    /// Index into both purchaseObjects and the manager's purchase list, which line up one to one.
    /// It starts at 0 and is kept across Enable calls, so the last selection comes back.
    /// </summary>
    private int selectedPurchase;

    /// <summary>
    /// One button per PurchaseTypes value, filled in Initialize.
    /// </summary>
    private Dictionary<CurrencyInAppPurchase.PurchaseTypes, CurrencyInAppPurchaseButton> buttonObjects = new Dictionary<CurrencyInAppPurchase.PurchaseTypes, CurrencyInAppPurchaseButton>();
    private List<CurrencyPurchaseObject> purchaseObjects = new List<CurrencyPurchaseObject>();

    #endregion

    #region Public Methods

    public override void Initialize()
    {
        base.Initialize();

        descriptionLabel = base.transform.FindChild("Content/DescriptionLabel").GetComponent<UILabel>();
        buttonsGrid = base.transform.FindChild("Content/Buttons").GetComponent<UIGrid>();

        foreach (CurrencyInAppPurchase.PurchaseTypes purchaseType in System.Enum.GetValues(typeof(CurrencyInAppPurchase.PurchaseTypes)))
        {
            // Each enum value needs a child named after it plus "Button", so Ads maps to
            // AdsButton.
            buttonObjects.Add(purchaseType, buttonsGrid.transform.FindChild(purchaseType + "Button").GetComponent<CurrencyInAppPurchaseButton>());
            buttonObjects[purchaseType].Initialize();
        }

        // Moves the character down by the UI root's extra height: a manualHeight of 1136 with an
        // originalHeight of 960 shifts it by 176 units.
        base.transform.FindChild("Character").localPosition -= new Vector3(0f, RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.manualHeight - RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.originalHeight, 0f);

        CreateInAppPurchaseObjects();
    }

    private void CreateInAppPurchaseObjects()
    {
        Transform purchasesTransform = base.transform.FindChild("Content/Purchases");
        CurrencyPurchaseObject currencyPurchaseObjectResource = Resources.Load<CurrencyPurchaseObject>("Prefabs/Objects/Menus/Tabs/StoreTab/StoreTabContent/Objects/CurrencyPurchaseObject");

        // The loop grows the list up to the manager's purchase count, so it only adds the objects
        // that are missing.
        while (purchaseObjects.Count < RENVEVIAManagerInstance<InAppPurchaseManager>.Instance.CurrencyInAppPurchases.Count)
        {
            CurrencyPurchaseObject currencyPurchaseObjectInstance = InstantiateUIObject(currencyPurchaseObjectResource, purchasesTransform, purchaseObjects.Count.FormatId("CurrencyPurchaseObject"), delegate (CurrencyPurchaseObject p)
            {
                p.Initialize(this);
            }, false);

            purchaseObjects.Add(currencyPurchaseObjectInstance);

            // Clicking an object calls its own SelectPurchase, which reports back into
            // UpdateInformation.
            currencyPurchaseObjectInstance.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(currencyPurchaseObjectInstance, "SelectPurchase"));
        }

        purchasesTransform.GetComponent<UIGrid>().repositionNow = true;
    }

    public override void Enable()
    {
        base.Enable();

        UpdatePurchases();

        // updateSelected is false here because selectedPurchase already points at the object
        // passed in.
        UpdateInformation(RENVEVIAManagerInstance<InAppPurchaseManager>.Instance.CurrencyInAppPurchases[selectedPurchase], false, purchaseObjects[selectedPurchase]);
    }

    private void UpdatePurchases()
    {
        for (int i = 0; i < purchaseObjects.Count; i++)
        {
            // Objects and purchases are matched by index, so object i always shows the manager's
            // purchase i.
            purchaseObjects[i].UpdateObject(RENVEVIAManagerInstance<InAppPurchaseManager>.Instance.CurrencyInAppPurchases[i]);
        }
    }

    public void UpdateInformation(CurrencyInAppPurchase currencyInAppPurchase, bool updateSelected = true, CurrencyPurchaseObject currencyPurchaseObject = null)
    {
        RENVEVIAManagerInstance<TutorialManager>.Instance.ShowTip("FIRST_TIME_CURRENCY_TAB", false);

        if (updateSelected)
        {
            // The clicked object's position becomes the remembered selection that Enable restores.
            selectedPurchase = purchaseObjects.IndexOf(currencyPurchaseObject);
        }

        foreach (CurrencyPurchaseObject p in purchaseObjects)
        {
            // Every object is restyled on each call: only the object passed in is scaled up and
            // animated, and the rest are reset.
            p.UpdateScale(p.Equals(currencyPurchaseObject), selectedScale);
            p.UpdateAnimation(p.Equals(currencyPurchaseObject));
        }

        descriptionLabel.text = currencyInAppPurchase.Description;

        UpdateButtons(currencyInAppPurchase);
    }

    private void UpdateButtons(CurrencyInAppPurchase currencyInAppPurchase)
    {
        foreach (KeyValuePair<CurrencyInAppPurchase.PurchaseTypes, CurrencyInAppPurchaseButton> pair in buttonObjects)
        {
            // Only the button whose type matches the purchase is updated, and all others are
            // disabled. The grid is then flagged to reposition.
            if (currencyInAppPurchase.PurchaseType.Equals(pair.Key))
            {
                pair.Value.UpdateButton(currencyInAppPurchase, true, true);
            }
            else
            {
                pair.Value.Disable();
            }
        }

        buttonsGrid.repositionNow = true;
    }

    #endregion
}
