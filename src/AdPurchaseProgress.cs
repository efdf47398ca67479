using System;

/// <summary>
/// Progress of a purchase paid with watched ads. The number of ads watched is shared by all purchases and saved with the player.
/// </summary>
public class AdPurchaseProgress : RENVEVIAClass
{
	#region Fields
	private static int adsWatched;

	private int numberOfAds;
	private string analyticsId;
	#endregion

	#region Constructors
	/// <summary>
	/// Initializes a new instance of the <see cref="AdPurchaseProgress"/> class.
	/// </summary>
	/// <param name="numberOfAds">Number of ads to watch for the purchase.</param>
	public AdPurchaseProgress(int numberOfAds)
	{
		this.numberOfAds = numberOfAds;
	}
	#endregion

	#region Properties
	/// <summary>
	/// Gets or sets the number of ads watched.
	/// </summary>
	public static int AdsWatched { get { return adsWatched; } set { adsWatched = value; } }
	/// <summary>
	/// Gets the number of ads to watch for the purchase.
	/// </summary>
	public int NumberOfAds { get { return numberOfAds; } }
	/// <summary>
	/// Gets a value indicating whether enough ads are watched for the purchase.
	/// </summary>
	public bool Completed { get { return adsWatched >= numberOfAds; } }
	/// <summary>
	/// Gets or sets the identifier of the purchase sent with the analytics events.
	/// </summary>
	public string AnalyticsId { get { return analyticsId; } set { analyticsId = value; } }
	#endregion

	#region Methods
	/// <summary>
	/// Counts a watched ad.
	/// </summary>
	public void AdWatched()
	{
		adsWatched++;
		AnalyticsManager.Instance.SubmitDesignEvent(string.Format("adPurchase:adWatched:{0}", analyticsId), adsWatched);
		GameData.SaveGameData(GameData.GameDataTypes.PlayerData, 0.5f);
	}

	/// <summary>
	/// Resets the number of ads watched.
	/// </summary>
	public void ResetProgress()
	{
		adsWatched = 0;
		GameData.SaveGameData(GameData.GameDataTypes.PlayerData, 0.5f);
	}
	#endregion
}
