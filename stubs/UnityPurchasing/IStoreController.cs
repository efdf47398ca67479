// Stand-in for Unity IAP's IStoreController (UnityEngine.Purchasing), written from the game's callers.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// The initialized store: its products, and buying one.
	/// </summary>
	public interface IStoreController
	{
		/// <summary>
		/// Gets the products the store sells.
		/// </summary>
		ProductCollection products { get; }

		/// <summary>
		/// Starts buying the product; the listener hears how it ends.
		/// </summary>
		void InitiatePurchase(Product product);
	}
}
