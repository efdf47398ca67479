// Stand-in for Unity IAP's IGooglePlayConfiguration (UnityEngine.Purchasing), written from the game's callers.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// The Google Play settings of the store.
	/// </summary>
	public interface IGooglePlayConfiguration
	{
		/// <summary>
		/// Sets the app's licence key for checking receipts.
		/// </summary>
		void SetPublicKey(string key);
	}
}
