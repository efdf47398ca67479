/*
 * Displays one currency in-app purchase in the store's currency tab: the purchase's model mesh,
 * its amount label and a free marker for ad-based purchases. The owning StoreTabContent calls
 * Initialize once, which stores the owner and captures the model's resting position. The owner
 * then calls UpdateObject each time the tab is enabled to fill in a purchase. UpdateScale and
 * UpdateAnimation switch between the selected and unselected looks. A click reaches
 * SelectPurchase, which hands this object back to the owner, and the owner then restyles every
 * object.
 */
using UnityEngine;

public class CurrencyPurchaseObject : UIObject
{
    #region Serialize Fields

    [Tooltip("Root transform of the currency object")]
    [SerializeField]
    private Transform currencyObjectRoot;

    [Tooltip("Transform of the currency object")]
    [SerializeField]
    private Transform currencyObject;

    [Tooltip("MeshFilter used for the currency object")]
    [SerializeField]
    private MeshFilter currencyObjectFilter;

    [Tooltip("Transform of the currency amount object")]
    [SerializeField]
    private Transform currencyAmountObject;

    [Tooltip("UILabel used for the currency amount (Regular)")]
    [SerializeField]
    private UILabel currencyLabelRegular;

    [Tooltip("UILabel used for the currency amount (Bold)")]
    [SerializeField]
    private UILabel currencyLabelBold;

    [Tooltip("Transform of the free purchase object")]
    [SerializeField]
    private Transform freeObject;

    [Tooltip("UILabel used for the currency amount (Default)")]
    [SerializeField]
    private UILabel freeLabelDefault;

    [Tooltip("UILabel used for the free label (Selected)")]
    [SerializeField]
    private UILabel freeLabelSelected;

    #endregion

    #region Private Fields

    /// <summary>
    /// Local position of currencyObject captured in Initialize. Each purchase's HeightOffset is
    /// added to this base rather than to the current position, so repeated UpdateObject calls do
    /// not stack their offsets.
    /// </summary>
    private Vector3 currencyObjectBasePosition;
    /// <summary>
    /// Owner set in Initialize. SelectPurchase casts it to StoreCurrencyTabContent, so it has to be
    /// one for selection to work.
    /// </summary>
    private StoreTabContent linkedContent;

    /// <summary>
    /// The purchase shown by the last UpdateObject call, handed back to the owner when this object
    /// is selected.
    /// </summary>
    private CurrencyInAppPurchase currencyInAppPurchase;
    private Animation currencyObjectAnimation;

    #endregion

    #region Public Methods

    public void Initialize(StoreTabContent linkedContent)
    {
        this.linkedContent = linkedContent;

        base.Initialize();

        // This has to run before any UpdateObject call, because that method offsets from this
        // captured position.
        currencyObjectBasePosition = currencyObject.localPosition;

        // The Animation on the Content child, which UpdateAnimation starts and stops.
        currencyObjectAnimation = base.transform.FindChild("Content").GetComponent<Animation>();
    }

    #endregion

    #region Public Methods

    public void UpdateObject(CurrencyInAppPurchase currencyInAppPurchase)
    {
        Enable();

        this.currencyInAppPurchase = currencyInAppPurchase;

        // Both label variants get the same text, so UpdateScale only has to toggle which one is
        // active.
        currencyLabelBold.text = currencyLabelRegular.text = currencyInAppPurchase.CurrencyAmount.ToString();
        currencyObjectFilter.sharedMesh = currencyInAppPurchase.ModelObject;


        // With a base of (0, 10, 0) and a HeightOffset of 5, the model sits at (0, 15, 0).
        currencyObject.localPosition = currencyObjectBasePosition + new Vector3(0f, currencyInAppPurchase.HeightOffset, 0f);
        currencyObject.localScale = Vector3.one * currencyInAppPurchase.Scale;

        // The free marker is active only for purchases of type Ads.
        freeObject.gameObject.SetActive(currencyInAppPurchase.PurchaseType.Equals(CurrencyInAppPurchase.PurchaseTypes.Ads));
    }

    public void UpdateScale(bool isSelected = false, float scaleFactor = 1f)
    {
        currencyLabelRegular.gameObject.SetActive(!isSelected);
        currencyLabelBold.gameObject.SetActive(isSelected);
        freeLabelDefault.gameObject.SetActive(!isSelected);
        freeLabelSelected.gameObject.SetActive(isSelected);

        // Only the root is scaled for selection, and currencyObject keeps its per-purchase Scale
        // underneath. A Scale of 2 with a scaleFactor of 1.2 therefore shows at 2.4 when selected.
        currencyObjectRoot.localScale = Vector3.one * (isSelected ? scaleFactor : 1f);
    }

    public void UpdateAnimation(bool isActive = false)
    {
        // Play and Stop are guarded by isPlaying, so repeating a call with the same flag neither
        // restarts nor re-stops the clip.
        currencyObjectAnimation.enabled = isActive;

        if (isActive)
        {
            if (!currencyObjectAnimation.isPlaying)
            {
                currencyObjectAnimation.Play();
            }
        }
        else
        {
            if (currencyObjectAnimation.isPlaying)
            {
                currencyObjectAnimation.Stop();
            }

            currencyObjectAnimation.transform.ResetLocal();
        }
    }

    /// <summary>
    /// Reports this object as chosen, along with its purchase. The owner records its index and
    /// restyles all objects.
    /// </summary>
    public void SelectPurchase()
    {
        ((StoreCurrencyTabContent)linkedContent).UpdateInformation(currencyInAppPurchase, true, this);
    }

    #endregion
}
