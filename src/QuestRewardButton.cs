/*
 * A reward button with one child object for each reward state, named after that state. The child
 * matching the reward's current state is shown, and claiming is only allowed when the reward is
 * available.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class QuestRewardButton : UIObject
{
    #region Fields

    private RENVEVIAReward questReward;

    private Dictionary<RENVEVIAReward.RewardStates, GameObject> giftObjects = new Dictionary<RENVEVIAReward.RewardStates, GameObject>();

    #endregion

    public override void Initialize()
    {
        base.Initialize();

        // Needs a child named after each RewardStates value; every value gets an entry.
        foreach (RENVEVIAReward.RewardStates rewardState in Enum.GetValues(typeof(RENVEVIAReward.RewardStates))) { giftObjects.Add(rewardState, transform.FindChild(rewardState.ToString()).gameObject); }
    }


    public void UpdateButton(RENVEVIAReward questReward)
    {
        this.questReward = questReward;

        // Exactly one child ends up active, the one whose key equals the reward's state.
        foreach(KeyValuePair<RENVEVIAReward.RewardStates, GameObject> pair in giftObjects) { pair.Value.SetActive(questReward.RewardState.Equals(pair.Key)); }
    }


    public void ClaimReward()
    {
        // Clicks in any state other than IsAvailable do nothing.
        if(!questReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsAvailable)) { return; }

        questReward.ClaimReward();

        // After claiming, the button redraws itself and the whole active sidebar tab is refreshed,
        // so other views of the same reward update too.
        UpdateButton(questReward);

        UIManager.Instance.HandleAction<SidebarMenu>(delegate(SidebarMenu s) { s.RefreshActiveSidebarTab(); });
    }
}
