/*
 * Sets up Unity IAP with every tier and currency product, keeps an id lookup of those products,
 * and starts and completes purchases. Initialize fills the configuration and the lookup, then
 * hands this listener to UnityPurchasing, whose OnInitialized callback supplies the store
 * controller. InitiatePurchase stores the success callback on the product, shows a message and,
 * after a short delay, asks the store to buy; ProcessPurchase later finds the product by id and
 * runs that callback. Until the controller arrives, prices fall back to each product's default
 * price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppPurchaseManager : RENVEVIAManagerInstance<InAppPurchaseManager>, IStoreListener {
	
	private IStoreController storeController;
	[SerializeField, HideInInspector] private InAppPurchaseDropDownList tierInAppPurchases = new InAppPurchaseDropDownList();
	[SerializeField, HideInInspector] private CurrencyInAppPurchaseDropDownList currencyInAppPurchases = new CurrencyInAppPurchaseDropDownList();
	/// <summary>
	/// Keyed by product id; filled only in Initialize and read when the store reports a processed
	/// purchase.
	/// </summary>
	private Dictionary<string, InAppPurchase> inAppPurchases = new Dictionary<string, InAppPurchase>();

	public List<CurrencyInAppPurchase> CurrencyInAppPurchases { get { return currencyInAppPurchases.List; } }
	public Dictionary<string, InAppPurchase> InAppPurchases { get { return inAppPurchases; } }

	public override void Initialize() {
		base.Initialize();
		StandardPurchasingModule purchasingModule = StandardPurchasingModule.Instance();
		ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(purchasingModule);
		configurationBuilder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		// Currency items of the ads type add nothing here, so the lookup holds only store
		// products.
		foreach (CurrencyInAppPurchase c in currencyInAppPurchases.List) {
			c.AddProduct(configurationBuilder, inAppPurchases);
		}
		tierInAppPurchases.List.HandleAction(t => t.AddProduct(configurationBuilder, inAppPurchases));
		UnityPurchasing.Initialize(this, configurationBuilder);
	}

	public void OnInitialized(IStoreController storeController, IExtensionProvider extensions) {
		this.storeController = storeController;
	}

	void OnDeferred(Product product) {
		RENVEVIATools.Log("Purchase deferred: {0}", false, product.definition.id);
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		RENVEVIATools.LogError("[iOS] UnityBilling failed to initialize!");
		switch (error) {
			case InitializationFailureReason.AppNotKnown:
				RENVEVIATools.LogWarning("Is your App correctly uploaded on the relevant publisher console?");
				break;
			case InitializationFailureReason.PurchasingUnavailable:
				RENVEVIATools.LogWarning("Billing disabled!");
				break;
			case InitializationFailureReason.NoProductsAvailable:
				RENVEVIATools.LogWarning("No products available for purchase!");
				break;
		}
	}

	public void InitiatePurchase(int tierIndex, Action purchaseSuccessful = null) {
		// Takes the first tier product whose DefaultTierIndex matches; with no match the call does
		// nothing.
		InAppPurchase inAppPurchase = tierInAppPurchases.List.Find(p => { return p.DefaultTierIndex.Equals(tierIndex); });
		if (inAppPurchase.IsNullOrEmpty()) {
			return;
		}
		InitiatePurchase(inAppPurchase, purchaseSuccessful);
	}

	public void InitiatePurchase(string id, Action purchaseSuccessful = null) {
		InAppPurchase inAppPurchase = inAppPurchases.Get(id);
		if (inAppPurchase.IsNullOrEmpty()) {
			return;
		}
		InitiatePurchase(inAppPurchase, purchaseSuccessful);
	}

	public void InitiatePurchase(InAppPurchase inAppPurchase, Action purchaseSuccessful = null) {
		// The callback lives on the product, so a second purchase of the same product before the
		// first completes replaces it.
		inAppPurchase.PurchaseSuccessful = purchaseSuccessful;
		StartCoroutine(HandlePurchase(inAppPurchase));
	}

	private IEnumerator HandlePurchase(InAppPurchase inAppPurchase) {
		TextMessage.SetMessage("HANDLING_PURCHASE");
		// The store controller must be set by this point, which happens only after OnInitialized.
		yield return new WaitForSeconds(1.5f);
		storeController.InitiatePurchase(inAppPurchase.GetProduct(storeController));
	}

	public string GetProductPrice(int tierIndex) {
		return GetProductPrice(GetInAppPurchase(tierIndex));
	}

	public string GetProductPrice(string id) {
		return GetProductPrice(GetInAppPurchase(id));
	}

	public string GetProductPrice(InAppPurchase inAppPurchase) {
		// A null controller means initialization has not finished, so the configured default price
		// is used instead of the store's localized string.
		if (storeController.IsNullOrEmpty()) {
			return inAppPurchase.DefaultPrice;
		} else {
			return inAppPurchase.GetProduct(storeController).metadata.localizedPriceString;
		}
	}

	public InAppPurchase GetInAppPurchase(int tierIndex) {
		return tierInAppPurchases.List.Find(p => p.DefaultTierIndex.Equals(tierIndex));
	}
	
	public InAppPurchase GetInAppPurchase(string id) {
		return inAppPurchases.Get(id);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		// The purchased product's id must be one registered in Initialize; the indexer throws for
		// any other id. Returning Complete tells the store that no further processing is pending.
		inAppPurchases[e.purchasedProduct.definition.id].PurchaseHandled();
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason r) {
		RENVEVIAManagerInstance<UIManager>.Instance.Get<NotificationMessageBar>().SetMessage("PURCHASE_FAILED");
		RENVEVIAManagerInstance<UIManager>.Instance.Unset(UIObject.ObjectTypes.Message, UIManager.DisableTypes.Disable);
		RENVEVIATools.LogError("Purchase failed: {0}", false, product.definition.id);
		RENVEVIATools.LogError("Reason\n {0}", false, r);
	}
}

[Serializable]
public class InAppPurchaseDropDownList : RENVEVIASelectionDropDownList<InAppPurchase> {
	public InAppPurchaseDropDownList() : base(false) {}
}
[Serializable]
public class CurrencyInAppPurchaseDropDownList : RENVEVIASelectionDropDownList<CurrencyInAppPurchase> {
	public CurrencyInAppPurchaseDropDownList() : base(false) {}
}
