// Stand-in for Unity IAP's ConfigurationBuilder (UnityEngine.Purchasing), written from the game's callers:
// collects the products the game registers.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// The products and settings the store is set up with.
	/// </summary>
	public class ConfigurationBuilder
	{
		#region Fields
		private readonly List<ProductDefinition> products = new List<ProductDefinition>();
		private readonly GooglePlayConfiguration googlePlayConfiguration = new GooglePlayConfiguration();
		#endregion

		#region Properties
		/// <summary>
		/// Gets the registered products.
		/// </summary>
		internal List<ProductDefinition> Products { get { return this.products; } }
		#endregion

		#region Methods
		private ConfigurationBuilder()
		{
		}

		/// <summary>
		/// Creates a builder for the module.
		/// </summary>
		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		/// <summary>
		/// Gets the store settings of the type (IGooglePlayConfiguration).
		/// </summary>
		public T Configure<T>()
		{
			return (T)(object)this.googlePlayConfiguration;
		}

		/// <summary>
		/// Registers a product by its id.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			this.products.Add(new ProductDefinition(id, type));
			return this;
		}
		#endregion

		#region Nested Classes and Enums
		private class GooglePlayConfiguration : IGooglePlayConfiguration
		{
			private string publicKey;

			public void SetPublicKey(string key)
			{
				this.publicKey = key;
			}
		}
		#endregion
	}
}
