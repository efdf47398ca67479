// Stand-in for Unity IAP's purchasing manager (the IStoreController the store hands out), written from the
// game's callers: sells exactly the registered products, has no prices, and answers every purchase unpaid.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// The stand-in store: every purchase the game starts is declined.
	/// </summary>
	internal class StoreController : IStoreController, IExtensionProvider
	{
		#region Fields
		private readonly IStoreListener listener;
		private readonly ProductCollection productCollection;
		#endregion

		#region Properties
		/// <summary>
		/// Gets the registered products.
		/// </summary>
		public ProductCollection products { get { return this.productCollection; } }

		/// <summary>
		/// Gets the listener the store answers.
		/// </summary>
		public IStoreListener Listener { get { return this.listener; } }
		#endregion

		#region Methods
		/// <summary>
		/// Creates the store for the listener, selling the products.
		/// </summary>
		public StoreController(IStoreListener listener, ProductCollection productCollection)
		{
			this.listener = listener;
			this.productCollection = productCollection;
		}

		/// <summary>
		/// Answers the purchase unpaid; a purchase of no product is logged and dropped, as Unity IAP does.
		/// </summary>
		public void InitiatePurchase(Product product)
		{
			if (product == null)
			{
				Debug.Log("Trying to purchase null Product");
				return;
			}
			this.listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}
		#endregion
	}
}
