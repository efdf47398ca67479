/*
 * Base for quest rewards that grant either booster packs or currency. It also tracks whether the
 * reward is unavailable, available or claimed. Every state change through RewardState writes the
 * state into its data table and triggers a save of the world map data, and HandleGameData restores
 * the state the same way. The interior must be supplied through HandleGameData or UpdateState
 * before ClaimReward, because the currency branch reads the interior's current quest.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RENVEVIAReward : RENVEVIAClass {

	#region Fields
	[SerializeField, HideInInspector] protected RewardTypes rewardType;
	/// <summary>
	/// Read directly by subclasses for checks. Changes go through RewardState so that they are
	/// persisted.
	/// </summary>
	[System.NonSerialized] protected RewardStates rewardState;
	[System.NonSerialized] protected Interior interior;
	[System.NonSerialized] private Hashtable data;

	[SerializeField, HideInInspector] protected string boosterPackId = "BOOSTERPACK_STANDARD";
	[SerializeField, HideInInspector] protected int boosterPackAmount = 1;
	[SerializeField, HideInInspector] protected PlayerCurrency.CurrencyTypes currencyType = PlayerCurrency.CurrencyTypes.Pearls;
	[SerializeField, HideInInspector] protected double currencyAmount = 100;
	#endregion

	#region Properties
	public RewardTypes RewardType { get { return rewardType; } }

	public int BoosterPackAmount { get { return boosterPackAmount; } }

	public PlayerCurrency.CurrencyTypes CurrencyType { get { return currencyType; } }
	public double CurrencyAmount { get { return currencyAmount; } }

	public BoosterPackSettings BoosterPack { get { return RENVEVIAManagerInstance<BoosterPackManager>.Instance.GetBoosterPack(boosterPackId); } }

	public RewardStates RewardState {
		get {
			return rewardState;
		}
		set {
			rewardState = value;
			Data.Set("reward_state", (int)rewardState);
			// Every assignment saves, including the restore in HandleGameData and a change to the
			// value it already holds.
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 1.0f);
		}
	}
	public Hashtable Data {
		get {
			if(data.IsNullOrEmpty()) {
				data = new Hashtable();
				// A new table starts with state 0, which is IsUnavailable.
				data.Set("reward_state", 0);
			}
			return data;
		}
	}
	#endregion

	#region Methods
	public void HandleGameData(Hashtable rewardData, Interior interior) {
		// The interior is stored before the null check, so it is kept even when no saved data
		// exists. In that case the state is left as it was.
		this.interior = interior;
		if(rewardData.IsNullOrEmpty()) {
			"[RENVEVIAReward] HandleGameData: GameData not found".LogError();
			return;
		}

		RewardState = (RewardStates)rewardData.Get("reward_state").ToInt();
	}

	public void UpdateState(Interior interior) {
		this.interior = interior;
	}

	public virtual void ClaimReward() {
		switch(rewardType) {
			case RewardTypes.BoosterPack:
				BoosterPackSettings settings = BoosterPack;
				// The settings come from BoosterPackManager by id. The notification and the design
				// event both report the same amount and id.
				settings.AddObject(boosterPackAmount);

				RENVEVIAManagerInstance<UIManager>.Instance.Get<NotificationMessageBar>().SetMessage("REWARD_UNLOCKED_BOOSTERPACK", boosterPackAmount, settings.DisplayName);
				RENVEVIAManagerInstance<AnalyticsManager>.Instance.SubmitDesignEvent(string.Format("boosterPacks:reward:{0}", boosterPackId), boosterPackAmount);
				break;
			case RewardTypes.Currency:
#pragma warning disable
				RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.AddCurrency(currencyType, currencyAmount, string.Format("reward{0}", currencyType), interior.CurrentQuest.Id, null);
				RENVEVIAManagerInstance<UIManager>.Instance.Get<NotificationMessageBar>().SetMessage(string.Format("REWARD_UNLOCKED_{0}", currencyType.ToString().ToUpper()), currencyAmount);
#pragma warning restore
				break;
		}
		// Set after granting, so the IsClaimed state is saved whichever reward type was handled.
		RewardState = RewardStates.IsClaimed;
	}

	public virtual void FailReward() {
		/* NOTE: Used for overriding; */
	}
	#endregion

	#region Nested Classes and Enums
	public enum RewardTypes {
		BoosterPack,
		Currency
	}
	public enum RewardStates {
		IsUnavailable,
		IsAvailable,
		IsClaimed
	}
	#endregion
}
