// Stand-in for Unity IAP's ProductDefinition (UnityEngine.Purchasing), written from the game's callers.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// What identifies a product: its id and type.
	/// </summary>
	public class ProductDefinition
	{
		#region Properties
		/// <summary>
		/// Gets the product's id.
		/// </summary>
		public string id { get; private set; }

		/// <summary>
		/// Gets the product's type.
		/// </summary>
		public ProductType type { get; private set; }
		#endregion

		#region Methods
		/// <summary>
		/// Creates the definition of a product.
		/// </summary>
		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
		#endregion
	}
}
