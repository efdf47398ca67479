/// <summary>
/// Store tab button that also shows an unopened-item count badge on both its Active and Inactive
/// faces. Initialize caches each face's Content title, amount label and badge sprites. UpdateAmount
/// writes the same amount to both faces through UpdateLabel, which adds "+" above 99, sizes the
/// badge to the digit count, and hides the content when the amount is not positive.
/// </summary>
public class StoreInventoryTabButton : StoreTabButton
{

    private UnityEngine.Transform activeContentObject;
    private UILabel activeTitleLabel;
    private UILabel activeAmountLabel;
    private UISprite activeAmountBackground;
    private UISprite activeAmountShadow;

    private UnityEngine.Transform inactiveContentObject;
    private UILabel inactiveTitleLabel;
    private UILabel inactiveAmountLabel;
    private UISprite inactiveAmountBackground;
    private UISprite inactiveAmountShadow;

    public override void Initialize()
    {
        base.Initialize();

        activeContentObject = activeObject.transform.FindChild("Content");
        activeTitleLabel = activeContentObject.FindChild("TitleLabel").GetComponent<UILabel>();
        activeAmountLabel = activeContentObject.FindChild("UnopenedAmount/AmountLabel").GetComponent<UILabel>();
        activeAmountBackground = activeContentObject.FindChild("UnopenedAmount/Background/BackgroundSprite").GetComponent<UISprite>();
        activeAmountShadow = activeContentObject.FindChild("UnopenedAmount/Background/ShadowSprite").GetComponent<UISprite>();

        inactiveContentObject = inactiveObject.transform.FindChild("Content");
        inactiveTitleLabel = inactiveContentObject.FindChild("TitleLabel").GetComponent<UILabel>();
        inactiveAmountLabel = inactiveContentObject.FindChild("UnopenedAmount/AmountLabel").GetComponent<UILabel>();
        inactiveAmountBackground = inactiveContentObject.FindChild("UnopenedAmount/Background/BackgroundSprite").GetComponent<UISprite>();
        inactiveAmountShadow = inactiveContentObject.FindChild("UnopenedAmount/Background/ShadowSprite").GetComponent<UISprite>();
    }

    public void UpdateAmount (int amount)
    {
        UpdateLabel(amount, activeAmountLabel, activeTitleLabel, activeContentObject, activeAmountBackground, activeAmountShadow);
        UpdateLabel(amount, inactiveAmountLabel, inactiveTitleLabel, inactiveContentObject, inactiveAmountBackground, inactiveAmountShadow);
    }

	private void UpdateLabel(int amount, UILabel amountLabel, UILabel titleLabel, UnityEngine.Transform parentObject, UISprite amountBackground, UISprite amountShadow)
	{
	    // The text and the badge width both use amountCropped rather than amount.
	    var amountCropped = amount.Max(99);

	    // The text is rewritten only for positive amounts; otherwise the old text stays, but the
	    // content is hidden below.
	    if (amount.IsPositive())
	        amountLabel.text = string.Format("{0}{1}", amountCropped, amount > 99 ? "+" : string.Empty);
        
	    // Width grows by 20 per digit from a base of 38, so two digits give 38 + 40 = 78, used for
	    // both width and height.
	    var width = 38 + (amountCropped.ToString().Length * 20);
        amountBackground.SetDimensions(width, width);
	    amountShadow.SetDimensions(width, width);
            
	    // A zero or negative amount hides the whole Content, title included.
	    parentObject.gameObject.SetActive(amount.IsPositive());
	}
}
