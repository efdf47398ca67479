/*
 * Collects the gems earned from ratings and shows the total, offering an ad that pays the same
 * amount again. On each Enable it sums and redeems every rating's rounded earnings. A positive
 * total is announced and displayed; a zero total closes the popup at once. If no incentivized ad
 * is ready, a coroutine polls every half second and activates the ads button once one becomes
 * available. A completed ad adds earnedGems a second time and closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class CollectRatingCurrencyPopup : Popup
{
	Button adsButton;
	AmountStatistics gemsStatistics;
	double earnedGems;

	AdPurchaseProgress adPurchaseProgress;

	/// <summary>
	/// Created lazily with a count of 1 on first access and then reused.
	/// </summary>
	public AdPurchaseProgress AdPurchaseProgress {
		get {
			if(adPurchaseProgress.IsNullOrEmpty())
			{
				adPurchaseProgress = new AdPurchaseProgress(1);
			}

			return adPurchaseProgress;
		}
	}

	public override void Initialize()
	{
		base.Initialize();

		adsButton = transform.FindChild("PopupContent/AdsButton").GetComponent<Button>();
		gemsStatistics = transform.FindChild("PopupContent/GemsAmount").GetComponent<AmountStatistics>();
	}

	public override void Enable()
	{
		base.Enable();

		// Reset on every Enable so totals from an earlier opening are not counted again.
		earnedGems = 0;

		foreach(RatingsData ratingsData in RatingsData.AvailableRatingsData)
		{
			ratingsData.UpdateGemsEarned();
			// The rounded value is summed before RedeemEarnedGems runs, so the displayed total
			// matches what each rating reports as earned.
			earnedGems += ratingsData.EarnedGemsRounded;
			ratingsData.RedeemEarnedGems(ratingsData.Interior);
			ratingsData.WorldMapStructurePlot.UpdateCurrencyToCollect();
		}

		if(earnedGems.IsPositive())
		{
			RENVEVIAManagerInstance<UIManager>.Instance.Get<NotificationMessageBar>().SetMessageWithQueueId(
				"RATING_CURRENCY_COLLECTED",
				"RATING_CURRENCY",
				earnedGems.FormatAmount("{0}")
			);
			gemsStatistics.UpdateAmount(earnedGems, true);
			UpdateAdsButton();

			RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate (SidebarMenu m) {
				m.SetPlayerInfoLayer(gameObject.layer);
			});
		}
		else
		{
			Close();
		}
	}

	public override void Disable()
	{
		base.Disable();

		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate (SidebarMenu m) {
			m.SetPlayerInfoLayer(9);
		});
	}

	/// <summary>
	/// With forceAvailable set, the button is activated without asking the ad manager again.
	/// </summary>
	protected void UpdateAdsButton(bool forceAvailable = false)
	{
		bool available = forceAvailable ? true : RENVEVIAManagerInstance<AdPurchaseManager>.Instance.AdAvailable(AdProvider.AdTypes.IncentivizedAd);

		adsButton.UpdateState(available ? Button.States.Active : Button.States.Inactive);

		if(!available)
		{
			// While ads are unavailable the button stays inactive until the polling coroutine sees
			// an ad and reactivates it.
			StartCoroutine(HandleAdsButton());
		}
	}

	protected IEnumerator HandleAdsButton()
	{
		while(!RENVEVIAManagerInstance<AdPurchaseManager>.Instance.AdAvailable(AdProvider.AdTypes.IncentivizedAd))
		{
			yield return new WaitForSeconds(0.5f);
		}

		// Forced, because availability was just confirmed by the loop above.
		UpdateAdsButton(true);
	}

	public void HandleDoubleGems()
	{
		// Ignores presses while no ad is available.
		if(!adsButton.IsActive)
		{
			return;
		}

		RENVEVIAManagerInstance<AdPurchaseManager>.Instance.InitiatePurchase(
			AdPurchaseProgress.NumberOfAds,
			AdPurchaseProgress,
			delegate () {
				DoubleGemsSuccessful();
			},
			null
		);
	}

	public void DoubleGemsSuccessful()
	{
		// Adds the collected amount once more, which doubles the payout because the first share
		// was already redeemed in Enable.
		RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.AddCurrency(PlayerCurrency.CurrencyTypes.Gems, earnedGems, "earnedGemsFromRating", "startOfGame", null);

		RENVEVIAManagerInstance<UIManager>.Instance.Get<NotificationMessageBar>().SetMessageWithQueueId(
			"RATING_CURRENCY_DOUBLED",
			"RATING_CURRENCY",
			earnedGems.FormatAmount("{0}")
		);

		Close();
	}
}
