// Stand-in for Unity IAP's PurchaseFailureReason (UnityEngine.Purchasing): the reason the stand-in store gives.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Why a purchase did not go through.
	/// </summary>
	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}
}
