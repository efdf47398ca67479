// Stand-in for Unity IAP's ProductType (UnityEngine.Purchasing), written from the game's callers
// (a serialized field of the game's InAppPurchase).

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// The kind of a product.
	/// </summary>
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}
}
