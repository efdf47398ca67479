/*
 * Makes a reward available once a current rating reaches a required value, either the global
 * default or the value set on this reward. The reward returns to unavailable if the rating drops
 * again before it is claimed.
 */
using UnityEngine;

[System.Serializable]
public class RatingsReward : RENVEVIAReward {

	#region Fields
	[SerializeField, HideInInspector] private RENVEVIATools.VariableModes requiredRatingMode;
	[SerializeField, HideInInspector] private int requiredRating;
	#endregion

	#region Properties
	public int RequiredRating {
		get { return requiredRatingMode.Equals(RENVEVIATools.VariableModes.Global) ? BuildProfile.Instance.CastawayHomeSettings.DefaultRequiredRating : requiredRating; }
	}
	#endregion

	#region Methods
	public void UpdateState(Interior interior, int currentRating) {
		UpdateState(interior);
		if(rewardState.Equals(RewardStates.IsClaimed)) return;
		// The check is inclusive. With a requirement of 3, a rating of 3 meets it.
		bool isMeetingRequirement = currentRating >= RequiredRating;

		if(isMeetingRequirement) {
			// The notification is shown only when the reward first becomes available, not on every
			// update.
			if(rewardState.Equals(RewardStates.IsUnavailable)) {
				RewardState = RewardStates.IsAvailable;
				RENVEVIAManagerInstance<UIManager>.Instance.Get<NotificationMessageBar>().SetMessage("REWARD_AVAILABLE");
			}
		}
		else if(rewardState.Equals(RewardStates.IsAvailable)) RewardState = RewardStates.IsUnavailable;
	}
	#endregion

	#region Specific Methods
	#endregion
}
