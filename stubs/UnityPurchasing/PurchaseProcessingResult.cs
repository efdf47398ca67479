// Stand-in for Unity IAP's PurchaseProcessingResult (UnityEngine.Purchasing), written from the game's callers.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Whether the game has handed a bought product out.
	/// </summary>
	public enum PurchaseProcessingResult
	{
		Complete
	}
}
