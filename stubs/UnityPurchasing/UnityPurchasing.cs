// Stand-in for Unity IAP's UnityPurchasing (UnityEngine.Purchasing), written from the game's callers:
// sets the stand-in store up with the products the game registered. CompletePurchaseForTest is the one
// way a purchase goes through, for tests only: no game or host code calls it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Sets the store up.
	/// </summary>
	public static class UnityPurchasing
	{
		#region Fields
		private static StoreController storeController;
		#endregion

		#region Methods
		/// <summary>
		/// Sets the store up with the builder's products and tells the listener: initialized with the
		/// products, or failed with NoProductsAvailable when none were registered.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (builder.Products.Count == 0)
			{
				UnityPurchasing.storeController = null;
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			List<Product> products = new List<Product>();
			foreach (ProductDefinition definition in builder.Products)
			{
				products.Add(new Product(definition, new ProductMetadata(string.Empty)));
			}
			UnityPurchasing.storeController = new StoreController(listener, new ProductCollection(products));
			listener.OnInitialized(UnityPurchasing.storeController, UnityPurchasing.storeController);
		}

		/// <summary>
		/// For tests only: makes the store report the product as paid (the listener's ProcessPurchase).
		/// Throws InvalidOperationException if the store is not set up or does not sell the product.
		/// </summary>
		public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
		{
			Product product = UnityPurchasing.storeController != null ? UnityPurchasing.storeController.products.WithID(productId) : null;
			if (product == null)
			{
				throw new InvalidOperationException(string.Format("UnityPurchasing: the store does not sell \"{0}\"", productId));
			}
			return UnityPurchasing.storeController.Listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
		#endregion
	}
}
