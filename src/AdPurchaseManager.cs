/*
 * Builds an id-keyed table from two serialized lists of ad purchases, creates the ad provider, and
 * starts a coroutine that keeps an incentivized ad cached. A purchase request stores its callbacks
 * on the purchase, records a postponed action that credits the watch to the given progress, and
 * then asks the provider to show an incentivized ad. HandleAdWatched later runs that action once
 * and clears it, and Reset drops it unrun. Initialize must run first, because adProvider stays
 * null until then and every ad call goes through it.
 */
using System.Collections;
using System.Collections.Generic;
using RENVEVIA;
using RENVEVIA.UI;
using UnityEngine;

public class AdPurchaseManager : RENVEVIAManagerInstance<AdPurchaseManager>
{
	[SerializeField, HideInInspector]
	private AdProvider adProviderObject;

	[SerializeField, HideInInspector]
	private AdPurchaseDropDownList tierAdPurchases = new AdPurchaseDropDownList();
	[SerializeField, HideInInspector]
	private AdPurchaseDropDownList specificAdPurchases = new AdPurchaseDropDownList();

	[HideInInspector, SerializeField]
	private float adPurchaseCacheTime = 15f;

	private AdProvider adProvider = null;
	private Dictionary<string, AdPurchase> adPurchases = new Dictionary<string, AdPurchase>();
	private System.Action postponedAction = null;

	public Dictionary<string, AdPurchase> AdPurchases { get { return adPurchases; } }

	public bool AdPurchasesEnabled { get { return BuildProfile.Instance.GameSettings.AdPurchases; } }
	public bool WatchingAd { get { return adProvider.WatchingAd; } }

	public override void Initialize()
	{
		base.Initialize();

		// Ids must be unique across both lists together, because Dictionary.Add throws on a
		// repeated key and would stop Initialize before the provider is created.
		foreach (AdPurchase adPurchase in tierAdPurchases.List)
			adPurchases.Add(adPurchase.Id, adPurchase);

		foreach (AdPurchase adPurchase in specificAdPurchases.List)
			adPurchases.Add(adPurchase.Id, adPurchase);

		// The provider is created as a child of this manager and initialized before the caching
		// coroutine first asks it whether an ad is available.
		adProvider = adProviderObject.InstantiateObject(transform);
		adProvider.Initialize();

		StartCoroutine(CacheAds());
	}

	public void InitiatePurchase(int numberOfAds, AdPurchaseProgress adPurchaseProgress, System.Action purchaseSuccessful = null, System.Action watchSuccessful = null)
	{
		// Only the tier list is searched, and the first entry whose NumberOfAds matches wins; with
		// no match the call returns without showing an ad or touching any callback.
		AdPurchase adPurchase = tierAdPurchases.List.Find(p => p.NumberOfAds.Equals(numberOfAds));
		if (adPurchase.IsNullOrEmpty())
			return;

		InitiatePurchase(adPurchase, adPurchaseProgress, purchaseSuccessful, watchSuccessful);
	}

	public void InitiatePurchase(string id, AdPurchaseProgress adPurchaseProgress, System.Action purchaseSuccessful = null, System.Action watchSuccessful = null)
	{
		AdPurchase adPurchase = adPurchases.Get(id);
		if (adPurchase.IsNullOrEmpty())
			return;

		InitiatePurchase(adPurchase, adPurchaseProgress, purchaseSuccessful, watchSuccessful);
	}

	public void InitiatePurchase(AdPurchase adPurchase, AdPurchaseProgress adPurchaseProgress, System.Action purchaseSuccessful = null, System.Action watchSuccessful = null)
	{
		// Callbacks are stored on the shared AdPurchase object, so a second request for the same
		// purchase replaces the first request's callbacks.
		adPurchase.PurchaseSuccessful = purchaseSuccessful;
		adPurchase.WatchSuccessful = watchSuccessful;

		// The credit is deferred until HandleAdWatched, and there is one slot, so a newer request
		// overwrites an older pending one and only the latest is credited.
		postponedAction = () => { adPurchase.AdWatched(adPurchaseProgress); };

		// When ad purchases are disabled, ShowAd returns early, and the postponed action stays
		// pending until HandleAdWatched or Reset.
		ShowAd(AdProvider.AdTypes.IncentivizedAd);
	}

	private IEnumerator CacheAds()
	{
		// The loop never ends on its own; every adPurchaseCacheTime seconds (15 by default) it
		// requests a new incentivized ad only if none is ready.
		while (true)
		{
			if (!AdAvailable(AdProvider.AdTypes.IncentivizedAd))
				CacheAd(AdProvider.AdTypes.IncentivizedAd);

			yield return new WaitForSeconds(adPurchaseCacheTime);
		}
	}

	public void HandleAdWatched()
	{
		if (postponedAction.Exists())
		{
			postponedAction();
			// Clearing after the call means a repeated HandleAdWatched can't credit the same watch
			// twice.
			postponedAction = null;
		}

		// Unused assets are unloaded on every call, whether or not an action was pending.
		GameManager.Instance.UnloadUnusedAssets();
	}

	public void Reset()
	{
		postponedAction = null;
	}

	public AdPurchase GetAdPurchase(string id)
	{
		return adPurchases.Get(id);
	}

	public bool AdAvailable(AdProvider.AdTypes adType)
	{
		return adProvider.AdAvailable(adType);
	}

	public void CacheAd(AdProvider.AdTypes adType)
	{
		adProvider.CacheAd(adType);
	}

	public void ShowAd(AdProvider.AdTypes adType)
	{
		if (!AdPurchasesEnabled)
			return;

		adProvider.ShowAd(adType);
	}
}
[System.Serializable]
public class AdPurchaseDropDownList : RENVEVIASelectionDropDownList<AdPurchase>
{
	public AdPurchaseDropDownList() : base(false) { }
}
