/*
 * Gives RENVEVIATools.UpdateObject a flag for the whole object that is false once the reward is
 * claimed. Only while the object stays active, the Claimable and NotClaimable children get flags
 * matching IsAvailable and IsUnavailable. Initialize must run first to find both children.
 */
using System;
using UnityEngine;

public class WorldMapRatingsFloaterObjectGift : UIObject
{
	private GameObject claimableObject;

	private GameObject notClaimableObject;

	public override void Initialize()
	{
		base.Initialize();
		this.claimableObject = base.transform.FindChild("Claimable").gameObject;
		this.notClaimableObject = base.transform.FindChild("NotClaimable").gameObject;
	}

	public void UpdateObject(RENVEVIAReward reward)
	{
		RENVEVIATools.UpdateObject(base.gameObject, !reward.RewardState.Equals(RENVEVIAReward.RewardStates.IsClaimed));
		if (base.gameObject.activeSelf)
		{
			RENVEVIATools.UpdateObject(this.claimableObject, reward.RewardState.Equals(RENVEVIAReward.RewardStates.IsAvailable));
			RENVEVIATools.UpdateObject(this.notClaimableObject, reward.RewardState.Equals(RENVEVIAReward.RewardStates.IsUnavailable));
		}
	}
}
