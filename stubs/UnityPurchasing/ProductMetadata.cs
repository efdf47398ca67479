// Stand-in for Unity IAP's ProductMetadata (UnityEngine.Purchasing), written from the game's callers.
// The stand-in store has no prices: the price text is empty.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// What the store tells about a product: its price text.
	/// </summary>
	public class ProductMetadata
	{
		#region Properties
		/// <summary>
		/// Gets the price in the player's currency, as text.
		/// </summary>
		public string localizedPriceString { get; private set; }
		#endregion

		#region Methods
		/// <summary>
		/// Creates the metadata with the price text.
		/// </summary>
		public ProductMetadata(string localizedPriceString)
		{
			this.localizedPriceString = localizedPriceString;
		}
		#endregion
	}
}
