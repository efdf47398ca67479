// Stand-in for the ad network behind the game's AdProvider, written from the game's callers
// (AdPurchaseManager): a cached ad is available; showing it uses it up and plays a blank ad that
// ends on the next frame and is reported watched to AdPurchaseManager.HandleAdWatched.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Caches and shows the ads of the ad network.
/// </summary>
public class AdProvider : MonoBehaviour
{
	#region Fields
	private readonly HashSet<AdTypes> cachedAds = new HashSet<AdTypes>();
	private bool watchingAd;
	#endregion

	#region Properties
	/// <summary>
	/// Gets whether an ad is playing.
	/// </summary>
	public bool WatchingAd { get { return this.watchingAd; } }
	#endregion

	#region Methods
	/// <summary>
	/// Connects to the ad network (the blank network needs no set-up).
	/// </summary>
	public void Initialize()
	{
	}

	/// <summary>
	/// Gets whether an ad of the type is cached and can be shown.
	/// </summary>
	public bool AdAvailable(AdTypes adType)
	{
		return this.cachedAds.Contains(adType);
	}

	/// <summary>
	/// Caches an ad of the type.
	/// </summary>
	public void CacheAd(AdTypes adType)
	{
		this.cachedAds.Add(adType);
	}

	/// <summary>
	/// Plays the cached ad of the type, using it up; nothing plays if none is cached.
	/// </summary>
	public void ShowAd(AdTypes adType)
	{
		if (!this.cachedAds.Remove(adType))
		{
			return;
		}
		this.watchingAd = true;
		base.StartCoroutine(this.PlayAd());
	}

	private IEnumerator PlayAd()
	{
		yield return null;
		this.watchingAd = false;
		AdPurchaseManager.Instance.HandleAdWatched();
	}
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// The kinds of ads.
	/// </summary>
	public enum AdTypes
	{
		IncentivizedAd
	}
	#endregion
}
