/*
 * Base for currency buttons drawn as left and right halves, with optional separators and an
 * optional row of ad progress markers. UpdateButton derives an edge type from two flags and
 * toggles the correction pieces and separators. UpdateGraphics styles each half and separator from
 * the UIManager button settings for this button's type. UpdateAdsButton shows Free once all ads
 * are watched and one marker per ad otherwise; if no incentivized ad is ready, it polls through
 * HandleAdsButton and calls itself again once one is.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using ButtonEdgeTypes = SeparatableCurrencyButton.ButtonEdgeTypes;

public abstract class SeparatableCurrencyButton : CurrencyButton
{

    [SerializeField]
    [Tooltip("Background of the button - left part")]
    private UISprite leftPartBackground;

    [SerializeField]
    [Tooltip("Background shadow of the button - left part")]
    private UISprite leftPartBackgroundShadow;

    [SerializeField]
    [Tooltip("Background of the button - right part")]
    private UISprite rightPartBackground;

    [SerializeField]
    [Tooltip("Background shadow of the button - right part")]
    private UISprite rightPartBackgroundShadow;

    [Tooltip("Separator - left part")]
    [SerializeField]
    private UISprite leftSeparator;

    [SerializeField]
    [Tooltip("Separator - right part")]
    private UISprite rightSeparator;

    /// <summary>
    /// When this is zero or less, Initialize creates no Free, Progress or ad markers, and
    /// UpdateAdsButton relies on those objects.
    /// </summary>
    [SerializeField]
    [Tooltip("Number of AdObjects")]
    private int numberOfAdObjects;

    private GameObject leftPartCorrection;
    private GameObject rightPartCorrection;
    private UIGrid adObjectGrid;
    private GameObject freeObject;
    private GameObject progressObject;

    private List<AdObject> adObjects;

    /// <summary>
    /// Names the four combinations of rounded left and right edges.
    /// </summary>
    public enum ButtonEdgeTypes { RoundedEdges, RoundedEdgesLeft, RoundedEdgesRight, NoRoundedEdges }

    public override void Initialize()
    {
        base.Initialize();

        leftPartCorrection = transform.FindChild("LeftPartCorrection").gameObject;
        rightPartCorrection = transform.FindChild("RightPartCorrection").gameObject;

        if (numberOfAdObjects.IsPositive())
        {
            freeObject = transform.FindChild("Free").gameObject;
            progressObject = transform.FindChild("Progress").gameObject;

            adObjectGrid = transform.FindChild("Progress/AdObjects").GetComponent<UIGrid>();
            adObjects = new List<AdObject>();
            var adObject = Resources.Load<AdObject>("Prefabs/Objects/Menus/Tabs/StoreTab/StoreTabContent/Objects/AdObject");

            // Creates numberOfAdObjects markers; UpdateAdsButton uses only the first totalAds of
            // them.
            while (adObjects.Count < numberOfAdObjects)
            {
                var adObjectInstance = InstantiateUIObject<AdObject>(adObject,
                    adObjectGrid.transform,
                    adObjects.Count.FormatId("AdObject"),
                    i =>
                    {
                        i.Initialize();

                    }, false);

                adObjects.Add(adObjectInstance);
            }

            adObjectGrid.repositionNow = true;
        }
    }

    public void UpdateButton(bool hasLeftRoundedEdges, bool hasRightRoundedEdges, bool hasLeftSeparator = false, bool hasRightSeparator = false)
    {
        var buttonEdgeType = ButtonEdgeTypes.NoRoundedEdges;

        // For example, left true and right false gives RoundedEdgesLeft, and both false keeps
        // NoRoundedEdges.
        if (hasLeftRoundedEdges && hasRightRoundedEdges)
            buttonEdgeType = ButtonEdgeTypes.RoundedEdges;
        else if (hasLeftRoundedEdges)
            buttonEdgeType = ButtonEdgeTypes.RoundedEdgesLeft;
        else if (hasRightRoundedEdges)
            buttonEdgeType = ButtonEdgeTypes.RoundedEdgesRight;

        // A correction piece shows on each side that has no rounded edge. RoundedEdgesLeft hides
        // only the left piece, and NoRoundedEdges shows both.
        leftPartCorrection.gameObject.SetActive(!buttonEdgeType.Equals(ButtonEdgeTypes.RoundedEdges) && !buttonEdgeType.Equals(ButtonEdgeTypes.RoundedEdgesLeft));
        rightPartCorrection.gameObject.SetActive(!buttonEdgeType.Equals(ButtonEdgeTypes.RoundedEdges) && !buttonEdgeType.Equals(ButtonEdgeTypes.RoundedEdgesRight));

        leftSeparator.gameObject.SetActive(hasLeftSeparator);
        rightSeparator.gameObject.SetActive(hasRightSeparator);

        Enable();
    }

    protected override void UpdateGraphics()
    {
        // Each of the four calls looks up the settings entry for this button's type. The separator
        // calls pass null as the first argument.
        RENVEVIAManagerInstance<GameManager>.Instance.HandleManagerMethod<UIManager>(u => u.ButtonSettings.List.Find(c => c.Type.Equals(type)).UpdateButton(leftPartBackground, leftPartBackgroundShadow, state, uiWidgets));
        RENVEVIAManagerInstance<GameManager>.Instance.HandleManagerMethod<UIManager>(u => u.ButtonSettings.List.Find(c => c.Type.Equals(type)).UpdateButton(rightPartBackground, rightPartBackgroundShadow, state, uiWidgets));
        RENVEVIAManagerInstance<GameManager>.Instance.HandleManagerMethod<UIManager>(u => u.ButtonSettings.List.Find(c => c.Type.Equals(type)).UpdateButton(null, leftSeparator, state, uiWidgets));
        RENVEVIAManagerInstance<GameManager>.Instance.HandleManagerMethod<UIManager>(u => u.ButtonSettings.List.Find(c => c.Type.Equals(type)).UpdateButton(null, rightSeparator, state, uiWidgets));

        base.UpdateGraphics();
    }

    protected void UpdateAdsButton(int currentAd, int totalAds, bool forceAvailable = false)
    {
        // forceAvailable lets the call from HandleAdsButton skip the availability check that has
        // just passed.
        var adAvailable = forceAvailable ? true : RENVEVIAManagerInstance<AdPurchaseManager>.Instance.AdAvailable(AdProvider.AdTypes.IncentivizedAd);
        // A currentAd at or above totalAds counts as all watched, for example 3 of 3.
        var allAdsWatched = currentAd >= totalAds;

        freeObject.SetActive(allAdsWatched);
        progressObject.SetActive(!allAdsWatched);

        if (!allAdsWatched)
        {
            for (int i = 0; i < adObjects.Count; i++)
            {
                var adObjectState = AdObject.AdObjectStates.IsInactive;

                // Markers before currentAd are watched, the marker at currentAd is active only if
                // an ad is available, and later ones stay inactive. With currentAd 1 and totalAds
                // 3 that gives watched, then active or inactive, then inactive.
                if (currentAd > i)
                    adObjectState = AdObject.AdObjectStates.IsWatched;
                else if (currentAd.Equals(i))
                    adObjectState = adAvailable ? AdObject.AdObjectStates.IsActive : AdObject.AdObjectStates.IsInactive;

                // Markers past totalAds are disabled because the pool size is fixed. The loop only
                // reaches adObjects.Count, so a totalAds above that count leaves the extra ads
                // without markers.
                if (i < totalAds)
                {
                    adObjects[i].UpdateState(adObjectState, adAvailable);
                }
                else adObjects[i].Disable();
            }

            //Sort ad objects
            adObjectGrid.repositionNow = true;
        }

        //Update button state
        UpdateState(allAdsWatched || adAvailable ? Button.States.Active : Button.States.Inactive);

        //Await ad available
        if (!allAdsWatched && !adAvailable)
            StartCoroutine(HandleAdsButton(currentAd, totalAds));
    }

    /// <summary>
    /// Polls every half second until an incentivized ad is available, then redraws with
    /// forceAvailable. Each UpdateAdsButton call that finds no ad starts another such coroutine,
    /// and this code never stops them.
    /// </summary>
    protected System.Collections.IEnumerator HandleAdsButton(int currentAd, int totalAds)
    {
        while (!RENVEVIAManagerInstance<AdPurchaseManager>.Instance.AdAvailable(AdProvider.AdTypes.IncentivizedAd)) yield return new WaitForSeconds(0.5f);

        UpdateAdsButton(currentAd, totalAds, true);
    }

    public abstract void HandlePurchase();

    /// <summary>
    /// The default follow-up refreshes the active sidebar tab; overrides may add more.
    /// </summary>
    public virtual void PurchaseHandled()
    {
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(s => s.RefreshActiveSidebarTab());
    }

}
