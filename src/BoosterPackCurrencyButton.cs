/// <summary>
/// Price button for one booster pack tier. UpdateButton stores the pack settings, tier and purchase
/// type, and picks what to display. HandlePurchase hands these to the tier with a success callback
/// and an ad-progress refresh callback. PurchaseHandled posts the success message, logs analytics
/// for in-app and ad purchases, grants the packs and then runs the base handling. UpdateButton must
/// run before either purchase method, since both read the stored fields.
/// </summary>
public class BoosterPackCurrencyButton : SeparatableCurrencyButton {
    private BoosterPackSettings boosterPackSettings;
    private BoosterPackTier boosterPackTier;
    private BoosterPackTier.PurchaseTypes purchaseType;

    public void UpdateButton(BoosterPackSettings boosterPackSettings, BoosterPackTier boosterPackTier, BoosterPackTier.PurchaseTypes purchaseType, bool hasLeftRoundedEdges, bool hasRightRoundedEdges, bool hasLeftSeparator = false, bool hasRightSeparator = false) {
        UpdateButton(hasLeftRoundedEdges, hasRightRoundedEdges, hasLeftSeparator, hasRightSeparator);
        
        this.boosterPackSettings = boosterPackSettings;
        this.boosterPackTier = boosterPackTier;
        this.purchaseType = purchaseType;

        // In-app tiers show the store price and stay active. Gem prices are shown active only when
        // the player's gems can cover the amount. Pearl prices are always shown active. Ad tiers
        // show how many ads have been watched out of how many are needed.
        switch(purchaseType) {
            case BoosterPackTier.PurchaseTypes.Tier:
                UpdateGraphics(RENVEVIAManagerInstance<InAppPurchaseManager>.Instance.GetProductPrice(boosterPackTier.InAppPurchaseTier), true);
                break;
            case BoosterPackTier.PurchaseTypes.Gems:
                UpdateGraphics(boosterPackTier.GetAmount(purchaseType), RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.IsTransactionHandlable(PlayerCurrency.CurrencyTypes.Gems, boosterPackTier.GetAmount(purchaseType), false));
                break;
            case BoosterPackTier.PurchaseTypes.Pearls:
                UpdateGraphics(boosterPackTier.GetAmount(purchaseType), true);
                break;
            case BoosterPackTier.PurchaseTypes.Ads:
                UpdateAdsButton(AdPurchaseProgress.AdsWatched, boosterPackTier.AdPurchaseProgress.NumberOfAds, false);
                break;
        }
    }

    public override void HandlePurchase() {
        // A button left in the Inactive state starts no purchase.
        if(state.Equals(States.Inactive)) {
            return;
        }
        
        // The first callback finishes the purchase. The second only redraws the ad progress and
        // grants nothing.
        boosterPackTier.HandlePurchase(boosterPackSettings.Id, purchaseType,
            new System.Action(() => { PurchaseHandled(); }),
            new System.Action(() => { UpdateAdsButton(AdPurchaseProgress.AdsWatched, boosterPackTier.AdPurchaseProgress.NumberOfAds, false); })
        );
    }

    public override void PurchaseHandled() {
        RENVEVIAManagerInstance<UIManager>.Instance.Get<NotificationMessageBar>().SetMessage("PURCHASE_SUCCESSFUL_BOOSTERPACK", boosterPackTier.NumberOfPacks, boosterPackSettings.DisplayName);

        // Only in-app and ad purchases send an analytics event; gem and pearl purchases only show
        // the message and grant the packs.
        switch(purchaseType) {
            case BoosterPackTier.PurchaseTypes.Tier:
                RENVEVIAManagerInstance<AnalyticsManager>.Instance.SubmitDesignEvent(string.Format("inAppPurchase:purchaseBoosterPack:{0}", boosterPackSettings.Id), boosterPackTier.NumberOfPacks);
                break;
            case BoosterPackTier.PurchaseTypes.Ads:
                RENVEVIAManagerInstance<AnalyticsManager>.Instance.SubmitDesignEvent(string.Format("adPurchase:purchaseBoosterPack:{0}", boosterPackSettings.Id), boosterPackTier.NumberOfPacks);
                break;
        }

        boosterPackSettings.AddObject(boosterPackTier.NumberOfPacks);
        base.PurchaseHandled();
    }
}
