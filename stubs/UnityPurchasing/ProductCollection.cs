// Stand-in for Unity IAP's ProductCollection (UnityEngine.Purchasing), written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// The products of the store.
	/// </summary>
	public class ProductCollection
	{
		#region Fields
		private readonly List<Product> products;
		#endregion

		#region Methods
		internal ProductCollection(List<Product> products)
		{
			this.products = products;
		}

		/// <summary>
		/// Gets the product with the id, null if the store has none.
		/// </summary>
		public Product WithID(string id)
		{
			return this.products.Find(p => p.definition.id == id);
		}
		#endregion
	}
}
