// Stand-in for Unity IAP's IExtensionProvider (UnityEngine.Purchasing): the game only receives it.

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// The store-specific extensions (none here).
	/// </summary>
	public interface IExtensionProvider
	{
	}
}
