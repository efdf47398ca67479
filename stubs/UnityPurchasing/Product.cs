// Stand-in for Unity IAP's Product (UnityEngine.Purchasing), written from the game's callers.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// A product the store sells.
	/// </summary>
	public class Product
	{
		#region Properties
		/// <summary>
		/// Gets what identifies the product.
		/// </summary>
		public ProductDefinition definition { get; private set; }

		/// <summary>
		/// Gets what the store tells about the product.
		/// </summary>
		public ProductMetadata metadata { get; private set; }
		#endregion

		#region Methods
		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
		}
		#endregion
	}
}
