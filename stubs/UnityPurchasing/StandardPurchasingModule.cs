// Stand-in for Unity IAP's StandardPurchasingModule (UnityEngine.Purchasing), written from the game's callers.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// The module that connects to the platform's store.
	/// </summary>
	public class StandardPurchasingModule
	{
		#region Methods
		private StandardPurchasingModule()
		{
		}

		/// <summary>
		/// Gets a module for the platform's store.
		/// </summary>
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
		#endregion
	}
}
