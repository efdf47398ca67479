// Stand-in for Unity IAP's PurchaseEventArgs (UnityEngine.Purchasing), written from the game's callers.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// A purchase that went through.
	/// </summary>
	public class PurchaseEventArgs
	{
		#region Properties
		/// <summary>
		/// Gets the product bought.
		/// </summary>
		public Product purchasedProduct { get; private set; }
		#endregion

		#region Methods
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
		#endregion
	}
}
