using System;
using UnityEngine;

/// <summary>
/// A purchase paid with a number of watched ads.
/// </summary>
[Serializable]
public class AdPurchase : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Identifier of the ad purchase")]
	private string id = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Number of ads to watch for the purchase")]
	private int numberOfAds = 1;

	[NonSerialized]
	private Action purchaseSuccessful;
	[NonSerialized]
	private Action watchSuccessful;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the identifier of the ad purchase.
	/// </summary>
	public string Id { get { return id; } }
	/// <summary>
	/// Gets the number of ads to watch for the purchase.
	/// </summary>
	public int NumberOfAds { get { return numberOfAds; } }
	/// <summary>
	/// Gets or sets the action called when the purchase is completed.
	/// </summary>
	public Action PurchaseSuccessful { get { return purchaseSuccessful; } set { purchaseSuccessful = value; } }
	/// <summary>
	/// Gets or sets the action called after each watched ad.
	/// </summary>
	public Action WatchSuccessful { get { return watchSuccessful; } set { watchSuccessful = value; } }
	#endregion

	#region Methods
	/// <summary>
	/// Counts a watched ad; completes the purchase when enough ads are watched.
	/// </summary>
	/// <param name="adPurchaseProgress">Progress of the purchase.</param>
	public void AdWatched(AdPurchaseProgress adPurchaseProgress)
	{
		adPurchaseProgress.AdWatched();

		if (adPurchaseProgress.Completed)
		{
			if (purchaseSuccessful.Exists())
			{
				purchaseSuccessful();
			}
			adPurchaseProgress.ResetProgress();
		}

		if (watchSuccessful.Exists())
		{
			watchSuccessful();
		}
	}
	#endregion
}
