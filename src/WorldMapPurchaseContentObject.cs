/*
 * Sizes a purchase price banner to fit its formatted amount. Initialize caches the label and
 * sprites, and fetches the gem icon only when centerObject is set and the collider only when
 * handleCollision is set. UpdateAmount checks the same flags, so they must stay unchanged between
 * the two calls.
 */
using UnityEngine;

public class WorldMapPurchaseContentObject : UIObject {
	[SerializeField] private float minWidth;
	[SerializeField] private float targetWidthCorrection;
	[SerializeField] private bool centerObject;
	[SerializeField] private bool handleCollision;
	private UILabel amountLabel;
	private UISprite backgroundSprite;
	private UISprite shadowSprite;
	private UISprite gemSprite;
	private BoxCollider boxCollider;
	
	public override void Initialize(){
		base.Initialize();
		this.amountLabel = this.transform.FindChild("AmountLabel").GetComponent<UILabel>();
		this.backgroundSprite = this.transform.FindChild("Background/BackgroundSprite").GetComponent<UISprite>();
		this.shadowSprite = this.transform.FindChild("Background/ShadowSprite").GetComponent<UISprite>();
		if(this.centerObject){
			this.gemSprite = this.transform.FindChild("GemIcon").GetComponent<UISprite>();
		}
		if(this.handleCollision){
			this.boxCollider = this.transform.GetComponent<BoxCollider>();
		}
	}

	public void UpdateAmount(double amount){
		this.amountLabel.text = amount.FormatAmount();
		this.amountLabel.AssumeNaturalSize();
		// Example: minWidth 20, label 30.2 and correction 4 give ceil(54.2) = 55.
		int backgroundWidth = (int)Mathf.Ceil(this.minWidth + this.amountLabel.printedSize.x + this.targetWidthCorrection);
		this.shadowSprite.width = backgroundWidth;
		this.backgroundSprite.width = backgroundWidth;
		if(this.centerObject){
			// Moves the whole object left by half of (banner width minus half the gem width). A
			// banner of 80 with a gem of 40 gives x = -30.
			this.transform.localPosition = new Vector3((this.backgroundSprite.width - this.gemSprite.width * .5f) * -.5f, 0);
		}
		if(this.handleCollision){
			// The collider is widened by minWidth and centered on the negated local x, which
			// offsets the shift above.
			this.boxCollider.size = new Vector3(this.backgroundSprite.width + this.minWidth, this.boxCollider.size.y, this.boxCollider.size.z);
			this.boxCollider.center = new Vector3(-this.transform.localPosition.x, 0);
		}
	}
}
