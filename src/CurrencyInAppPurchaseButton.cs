/// <summary>
/// Price button for a currency pack. UpdateButton stores the pack and shows either its store price
/// or its ad progress. HandlePurchase passes the pack a completion callback and an ad-progress
/// refresh callback. PurchaseHandled lets the pack run its own handling before the base button
/// handling. UpdateButton must run first, as both purchase methods use the stored pack.
/// </summary>
public class CurrencyInAppPurchaseButton : SeparatableCurrencyButton {
    private CurrencyInAppPurchase currencyInAppPurchase;

    public void UpdateButton(CurrencyInAppPurchase currencyInAppPurchase, bool hasLeftRoundedEdges, bool hasRightRoundedEdges, bool hasLeftSeparator = false, bool hasRightSeparator = false) {
        UpdateButton(hasLeftRoundedEdges, hasRightRoundedEdges, hasLeftSeparator, hasRightSeparator);
        this.currencyInAppPurchase = currencyInAppPurchase;

        switch(currencyInAppPurchase.PurchaseType) {
            case CurrencyInAppPurchase.PurchaseTypes.InAppPurchase:
                UpdateGraphics(RENVEVIAManagerInstance<InAppPurchaseManager>.Instance.GetProductPrice(currencyInAppPurchase.InAppPurchase), true);
                break;
            case CurrencyInAppPurchase.PurchaseTypes.Ads:
                UpdateAdsButton(AdPurchaseProgress.AdsWatched, currencyInAppPurchase.AdPurchaseProgress.NumberOfAds, false);
                break;
        }
    }

    public override void HandlePurchase() {
        // Ignores taps while the button is Inactive.
        if(state.Equals(States.Inactive)) {
            return;
        }
        
        currencyInAppPurchase.HandlePurchase(
            new System.Action(() => { PurchaseHandled(); }),
            new System.Action(() => { UpdateAdsButton(AdPurchaseProgress.AdsWatched, currencyInAppPurchase.AdPurchaseProgress.NumberOfAds, false); })
        );
    }

    public override void PurchaseHandled() {
        currencyInAppPurchase.PurchaseHandled();

        base.PurchaseHandled();
    }
}
