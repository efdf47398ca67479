// Stand-in for Unity IAP's InitializationFailureReason (UnityEngine.Purchasing), written from the game's callers.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Why the store could not be set up.
	/// </summary>
	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}
}
