/*
 * Displays a reward in one of two content layouts, claimable or inactive, chosen by the reward's
 * state, and hides itself once the reward has been claimed.
 */
using UnityEngine;

public class QuestRewardObject : UIObject
{
    #region Fields

    private RENVEVIAReward questReward;

    private QuestRewardObjectContent claimableContent;
    private QuestRewardObjectContent inactiveContent;

    #endregion

    public override void Initialize()
    {
        base.Initialize();

        claimableContent = transform.FindChild("ClaimableContent").GetComponent<QuestRewardObjectContent>();
        inactiveContent = transform.FindChild("InactiveContent").GetComponent<QuestRewardObjectContent>();

        claimableContent.Initialize();
        inactiveContent.Initialize();
    }


    public void UpdateObject(RENVEVIAReward questReward, RewardTypes rewardType, Objective.ObjectiveStatuses objectiveStatus = Objective.ObjectiveStatuses.MainObjective)
    {
        // Enabled before the switch so a reused object shows again; the IsClaimed case then
        // disables it at once.
        Enable();

        this.questReward = questReward;

        // Exactly one content layout is active and only that one is filled; a state that matches
        // no case leaves both layouts as they were.
        switch (questReward.RewardState)
        {
            case RENVEVIAReward.RewardStates.IsUnavailable: { claimableContent.gameObject.SetActive(false); inactiveContent.gameObject.SetActive(true); inactiveContent.UpdateContent(questReward, rewardType, objectiveStatus); break; }
            case RENVEVIAReward.RewardStates.IsAvailable: { claimableContent.gameObject.SetActive(true); inactiveContent.gameObject.SetActive(false); claimableContent.UpdateContent(questReward, rewardType, objectiveStatus); break; }
            case RENVEVIAReward.RewardStates.IsClaimed: { Disable(); return; }
        }
    }


    public void ClaimReward()
    {
        // Unlike QuestRewardButton, there is no state check here. After claiming, any open
        // InteriorLevelPopup is refreshed so it shows the new state.
        questReward.ClaimReward();

        UIManager.Instance.HandleAction<InteriorLevelPopup>(delegate(InteriorLevelPopup p) { p.Refresh(); });
    }

    /// <summary>
    /// Passed on to the content layout to say what kind of goal the reward is for.
    /// </summary>
    public enum RewardTypes
    {
        QuestObjectives,
        MinimumRating
    }
}
