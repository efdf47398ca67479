using UnityEngine;
using System;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable]
public class BoosterPackTier : RENVEVIAClass
{
	#region Enums
	public enum PurchaseTypes
	{
		Tier,
		Gems,
		Pearls,
		Ads
	}
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private int numberOfPacks = 1;
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private int inAppPurchaseTier = 1;
	[SerializeField]
	[HideInInspector]
	private int numberOfPurchases;
	[SerializeField]
	[HideInInspector]
	private int numberOfAds;
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private BoosterPackCurrencyDropDownList boosterPackCurrencies = new BoosterPackCurrencyDropDownList();
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private bool overrideDescription = false;
	[SerializeField]
	[HideInInspector]
	private string description;
	#endregion

	#region Properties
	public int NumberOfPacks { get { return numberOfPacks; } }
	public int InAppPurchaseTier { get { return inAppPurchaseTier; } }
	public string GetDescription(string defaultDescription) { return overrideDescription ? description : defaultDescription; }
	[NonSerialized]
	private AdPurchaseProgress adPurchaseProgress;
	public AdPurchaseProgress AdPurchaseProgress
	{
		get
		{
			if(adPurchaseProgress.IsNullOrEmpty())
			{
				adPurchaseProgress = new AdPurchaseProgress(GetAmount(PurchaseTypes.Ads));
			}

			return adPurchaseProgress;
		}
	}
	private List<PurchaseTypes> availablePurchaseTypes = new List<PurchaseTypes>();
	public List<PurchaseTypes> AvailablePurchaseTypes
	{
		get
		{
			if(availablePurchaseTypes.IsNullOrEmpty())
			{
				if(inAppPurchaseTier.IsPositive())
				{
					availablePurchaseTypes.Add(PurchaseTypes.Tier);
				}

				if(NumberOfCurrency(PlayerCurrency.CurrencyTypes.Gems).IsPositive())
				{
					availablePurchaseTypes.Add(PurchaseTypes.Gems);
				}

				if(NumberOfCurrency(PlayerCurrency.CurrencyTypes.Pearls).IsPositive())
				{
					availablePurchaseTypes.Add(PurchaseTypes.Pearls);
				}

				if(numberOfAds.IsPositive())
				{
					availablePurchaseTypes.Add(PurchaseTypes.Ads);
				}
			}

			return availablePurchaseTypes;
		}
	}
	#endregion

	#region Methods
	public void HandlePurchase(string boosterPackId, PurchaseTypes purchaseType, Action purchaseSuccessful, Action watchSuccessful = null)
	{
		switch(purchaseType)
		{
			case PurchaseTypes.Tier:
				InAppPurchaseManager.Instance.InitiatePurchase(GetAmount(PurchaseTypes.Tier), purchaseSuccessful);
				break;
			case PurchaseTypes.Gems:
			case PurchaseTypes.Pearls:
				if(PlayerManager.Instance.Currencies.HandleTransaction(GetCurrencyType(purchaseType), GetAmount(purchaseType), "purchaseBoosterPack", boosterPackId, "PURCHASE"))
				{
					purchaseSuccessful();
				}
				break;
			case PurchaseTypes.Ads:
				AdPurchaseProgress.AnalyticsId = boosterPackId;
				if(AdPurchaseProgress.Completed)
				{
					if(purchaseSuccessful.Exists())
					{
						purchaseSuccessful();
					}
					AdPurchaseProgress.ResetProgress();
					if(watchSuccessful.Exists())
					{
						watchSuccessful();
					}
				}
				else
				{
					AdPurchaseManager.Instance.InitiatePurchase(GetAmount(PurchaseTypes.Ads), AdPurchaseProgress, purchaseSuccessful, watchSuccessful);
				}
				break;
		}
	}

	public int GetAmount(PurchaseTypes purchaseType)
	{
		switch(purchaseType)
		{
			case PurchaseTypes.Tier:
				return inAppPurchaseTier;
			case PurchaseTypes.Gems:
				return NumberOfCurrency(PlayerCurrency.CurrencyTypes.Gems);
			case PurchaseTypes.Pearls:
				return NumberOfCurrency(PlayerCurrency.CurrencyTypes.Pearls);
			case PurchaseTypes.Ads:
				return numberOfAds;
		}

		return 0;
	}

	public PlayerCurrency.CurrencyTypes GetCurrencyType(PurchaseTypes purchaseType)
	{
		switch(purchaseType)
		{
			case PurchaseTypes.Gems:
				return PlayerCurrency.CurrencyTypes.Gems;
			case PurchaseTypes.Pearls:
				return PlayerCurrency.CurrencyTypes.Pearls;
		}

		return PlayerCurrency.CurrencyTypes.Gems;
	}

	public int NumberOfCurrency(PlayerCurrency.CurrencyTypes currencyType)
	{
		BoosterPackCurrency boosterPackCurrency = boosterPackCurrencies.List.Find(c => c.CurrencyType.Equals(currencyType));
		return boosterPackCurrency.Exists() ? boosterPackCurrency.CurrencyAmount : 0;
	}
	#endregion
}
