/*
 * Describes one store product by id and type, registers it with the purchasing configuration and a
 * shared id lookup, and runs a stored success callback once the store reports the purchase
 * processed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class InAppPurchase : RENVEVIAClass {
	[SerializeField, HideInInspector] private string id;
	/// <summary>
	/// Shown as the price until a store controller is available to supply the localized price.
	/// </summary>
	[SerializeField, HideInInspector] private string defaultPrice = "$4,99";
	[SerializeField, HideInInspector] private int defaultTierIndex;
	[SerializeField, HideInInspector] private ProductType productType;
	[NonSerialized] private Action purchaseSuccessful;

	public string Id { get { return id; } }
	public int DefaultTierIndex { get { return defaultTierIndex; } }
	public string DefaultPrice { get { return defaultPrice; } }
	public Action PurchaseSuccessful { set { purchaseSuccessful = value; } }
	public string StoreSpecificId { get { return id; } }

	public void AddProduct(ConfigurationBuilder configurationBuilder, Dictionary<string, InAppPurchase> inAppPurchases) {
		configurationBuilder.AddProduct(id, productType);
		// Dictionary.Add throws if a product with the same id was already registered.
		inAppPurchases.Add(id, this);
	}

	public Product GetProduct(IStoreController storeController) {
		return storeController.products.WithID(id);
	}

	public void PurchaseHandled() {
		if (purchaseSuccessful.Exists()) {
			purchaseSuccessful();
		}
		RENVEVIAManagerInstance<UIManager>.Instance.Unset(UIObject.ObjectTypes.Message, UIManager.DisableTypes.Disable);
	}
}
