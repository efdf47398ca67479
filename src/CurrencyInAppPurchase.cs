/*
 * Describes a shop item that grants an amount of one currency, paid either through a store in-app
 * purchase or by watching a number of ads. HandlePurchase routes to the in-app purchase manager or
 * the ad purchase manager depending on the purchase type, and PurchaseHandled shows a success
 * notice and credits the currency. The ad purchase and its progress are looked up or built on
 * first use and are not serialized.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CurrencyInAppPurchase : RENVEVIAClass {
	
	[SerializeField, HideInInspector] private InAppPurchase inAppPurchase = new InAppPurchase();
	[SerializeField, HideInInspector] private string adPurchaseId = string.Empty;
	[SerializeField, HideInInspector] private PurchaseTypes purchaseType;
	[SerializeField, HideInInspector] private PlayerCurrency.CurrencyTypes currencyType = PlayerCurrency.CurrencyTypes.Pearls;
	[SerializeField, HideInInspector] private double currencyAmount;
	[SerializeField, HideInInspector] private string description;
	[SerializeField, HideInInspector] private Mesh modelObject;
	[SerializeField, HideInInspector] private float heightOffset;
	[SerializeField, HideInInspector] private float scale = 140f;
	[NonSerialized] private AdPurchase adPurchase;
	[NonSerialized] private AdPurchaseProgress adPurchaseProgress;

	public PurchaseTypes PurchaseType { get { return purchaseType; } }
	public InAppPurchase InAppPurchase { get { return inAppPurchase; } }
	public AdPurchase AdPurchase {
		get {
			// Resolved from the ad purchase manager by adPurchaseId on first read, then cached.
			if (adPurchase.IsNullOrEmpty()) {
				adPurchase = RENVEVIAManagerInstance<AdPurchaseManager>.Instance.GetAdPurchase(adPurchaseId);
			}
			return adPurchase;
		}
	}
	public string Id {
		get {
			// The id comes from whichever purchase backs this item, so an ads item reports its ad
			// purchase id.
			switch (purchaseType) {
				case PurchaseTypes.InAppPurchase:
					return inAppPurchase.Id;
				case PurchaseTypes.Ads:
					return AdPurchase.Id;
				default:
					return string.Empty;
			}
		}
	}
	public double CurrencyAmount { get { return currencyAmount; } }
	public string Description { get { return description; } }
	public Mesh ModelObject { get { return modelObject; } }
	public float HeightOffset { get { return heightOffset; } }
	public float Scale { get { return scale; } }
	public AdPurchaseProgress AdPurchaseProgress {
		get {
			if (adPurchaseProgress.IsNullOrEmpty()) {
				// Progress is sized by the ad purchase's NumberOfAds, so reading it also resolves
				// AdPurchase.
				adPurchaseProgress = new AdPurchaseProgress(AdPurchase.NumberOfAds);
			}
			return adPurchaseProgress;
		}
	}

	public enum PurchaseTypes {
		InAppPurchase,
		Ads
	}

	public void AddProduct(UnityEngine.Purchasing.ConfigurationBuilder configurationBuilder, Dictionary<string, InAppPurchase> inAppPurchases) {
		// Only in-app items are registered with the store configuration; ads items have no store
		// product.
		if (purchaseType.Equals(PurchaseTypes.InAppPurchase)) {
			inAppPurchase.AddProduct(configurationBuilder, inAppPurchases);
		}
	}

	public void HandlePurchase(Action purchaseSuccessful, Action watchSuccessful = null) {
		switch (purchaseType) {
			case PurchaseTypes.InAppPurchase:
				RENVEVIAManagerInstance<InAppPurchaseManager>.Instance.InitiatePurchase(inAppPurchase.Id, purchaseSuccessful);
				break;
			case PurchaseTypes.Ads:
				AdPurchaseProgress.AnalyticsId = Id;
				// When enough ads were already watched, the reward is paid at once, progress is
				// reset for the next round, and then the watch callback runs.
				if (AdPurchaseProgress.Completed) {
					if (purchaseSuccessful.Exists()) {
						purchaseSuccessful();
					}
					AdPurchaseProgress.ResetProgress();
					if (watchSuccessful.Exists()) {
						watchSuccessful();
					}
				} else {
					RENVEVIAManagerInstance<AdPurchaseManager>.Instance.InitiatePurchase(AdPurchase, AdPurchaseProgress, purchaseSuccessful, watchSuccessful);
				}
				break;
		}
	}

	public void PurchaseHandled() {
		// For Pearls the message key is PURCHASE_SUCCESSFUL_PEARLS and the currency source tag is
		// purchasePearls.
		RENVEVIAManagerInstance<UIManager>.Instance.Get<NotificationMessageBar>().SetMessage(string.Format("PURCHASE_SUCCESSFUL_{0}", currencyType.ToString().ToUpper()), currencyAmount);
		RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.AddCurrency(currencyType, currencyAmount, string.Format("purchase{0}", currencyType), Id);
	}
}
