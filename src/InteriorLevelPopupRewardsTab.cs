using UnityEngine;

/// <summary>
/// Rewards tab of the interior level popup: the main, optional and minimum rating rewards of the interior's quest, to be claimed
/// </summary>
public class InteriorLevelPopupRewardsTab : InteriorLevelTab
{
	#region Fields
	private UIGrid rewardsGrid;
	private QuestRewardObject mainQuestReward;
	private QuestRewardObject optionalQuestReward;
	private QuestRewardObject requiredRatingReward;
	#endregion

	#region Methods
	/// <summary>
	/// Initialize this instance
	/// </summary>
	/// <param name="previewCamera">Preview camera of the popup</param>
	public override void Initialize(Camera previewCamera)
	{
		base.Initialize(previewCamera);

		rewardsGrid = transform.FindChild("Rewards").GetComponent<UIGrid>();

		mainQuestReward = transform.FindChild("Rewards/MainQuestReward").GetComponent<QuestRewardObject>();
		optionalQuestReward = transform.FindChild("Rewards/OptionalQuestReward").GetComponent<QuestRewardObject>();
		requiredRatingReward = transform.FindChild("Rewards/RequiredRatingReward").GetComponent<QuestRewardObject>();

		mainQuestReward.Initialize();
		optionalQuestReward.Initialize();
		requiredRatingReward.Initialize();
	}

	/// <summary>
	/// Shows the rewards of the interior's current quest
	/// </summary>
	/// <param name="interior">Interior</param>
	public override void UpdateInterior(Interior interior)
	{
		base.UpdateInterior(interior);

		Refresh();
	}

	/// <summary>
	/// Refreshes the rewards (e.g. after one is claimed); a claimed reward is hidden
	/// </summary>
	public override void Refresh()
	{
		Quest quest = interior.CurrentQuest;

		if(quest.IsNullOrEmpty())
		{
			return;
		}

		mainQuestReward.UpdateObject(quest.MainQuestReward, QuestRewardObject.RewardTypes.QuestObjectives, Objective.ObjectiveStatuses.MainObjective);
		optionalQuestReward.UpdateObject(quest.OptionalQuestReward, QuestRewardObject.RewardTypes.QuestObjectives, Objective.ObjectiveStatuses.OptionalObjective);
		requiredRatingReward.UpdateObject(quest.RatingsData.RequiredRatingReward, QuestRewardObject.RewardTypes.MinimumRating);

		rewardsGrid.repositionNow = true;
	}
	#endregion
}
