// Stand-in for Unity IAP's IStoreListener (UnityEngine.Purchasing), written from the game's callers.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Receives the store's answers: initialized or not, purchases made and failed.
	/// </summary>
	public interface IStoreListener
	{
		/// <summary>
		/// The store is ready to sell the registered products.
		/// </summary>
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		/// <summary>
		/// The store could not be set up.
		/// </summary>
		void OnInitializeFailed(InitializationFailureReason error);

		/// <summary>
		/// A product was paid for and is to be handed out.
		/// </summary>
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		/// <summary>
		/// A purchase did not go through.
		/// </summary>
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}
}
