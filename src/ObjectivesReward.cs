/*
 * Tracks a reward tied to one objective group, main or optional, on top of the base reward's state
 * and claiming logic. The caller supplies the group's status through HandleGameData or
 * UpdateState, and the reward stores it so that ClaimReward and FailReward know which objectives
 * and analytics keys apply. UpdateState moves the reward between unavailable and available as the
 * group's objectives reach completion. ClaimReward grants the base reward and then completes the
 * objectives, adjusts the interior for the current world map mode and, for the main group,
 * finishes the quest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameAnalyticsSDK;

[System.Serializable]
public class ObjectivesReward : RENVEVIAReward {

	#region Fields
	/// <summary>
	/// Not serialized, so it holds nothing until HandleGameData or UpdateState passes a status in;
	/// ClaimReward and FailReward read it.
	/// </summary>
	[System.NonSerialized] private Objective.ObjectiveStatuses objectiveStatus;
	#endregion

	#region Properties
	#endregion

	#region Methods
	/// <summary>
	/// The status is stored before the base call so it is in place by the time the restored state
	/// is applied.
	/// </summary>
	public void HandleGameData(Hashtable rewardData, Interior interior, Objective.ObjectiveStatuses objectiveStatus) {
		this.objectiveStatus = objectiveStatus;
		HandleGameData(rewardData, interior);
	}

	public void UpdateState(Interior interior, List<Objective> objectives, Objective.ObjectiveStatuses objectiveStatus) { /* NOTE: Called on by QuestObjectivesPanel; */
		UpdateState(interior);
		this.objectiveStatus = objectiveStatus;

		// A claimed reward keeps its state for good, and an empty or null list leaves the current
		// state unchanged.
		if(rewardState.Equals(RewardStates.IsClaimed) || objectives.IsNullOrEmpty()) return;

		// Any objective of this group still below Completed makes the reward unavailable;
		// otherwise every objective of the group is done, or the list holds none of this group,
		// and the reward becomes available. Each transition sends its analytics event only once,
		// because each branch first checks the opposite state.
		if(objectives.Find(o => o.ObjectiveStatus.Equals(objectiveStatus) && o.ObjectiveState < Objective.ObjectiveStates.Completed) != null) {
			if(rewardState.Equals(RewardStates.IsAvailable)) {
				RewardState = RewardStates.IsUnavailable;

				// A status that matches neither case sends no event.
				switch(objectiveStatus) {
					case Objective.ObjectiveStatuses.MainObjective:
						interior.CurrentQuest.HandleAnalyticsEvent(GAProgressionStatus.Fail, "mainReward");
						break;
					case Objective.ObjectiveStatuses.OptionalObjective:
						interior.CurrentQuest.HandleAnalyticsEvent(GAProgressionStatus.Fail, "optionalReward");
						break;
				}
			}
		}
		else if(rewardState.Equals(RewardStates.IsUnavailable)) {
			RewardState = RewardStates.IsAvailable;
			RENVEVIAManagerInstance<UIManager>.Instance.Get<NotificationMessageBar>().SetMessage("REWARD_AVAILABLE");

			switch(objectiveStatus) {
				case Objective.ObjectiveStatuses.MainObjective:
					interior.CurrentQuest.HandleAnalyticsEvent(GAProgressionStatus.Start, "mainReward");
					break;
				case Objective.ObjectiveStatuses.OptionalObjective:
					interior.CurrentQuest.HandleAnalyticsEvent(GAProgressionStatus.Start, "optionalReward");
					break;
			}
		}
	}

	public override void ClaimReward() {
		// The base call grants the booster pack or currency and sets the state to IsClaimed before
		// the objectives of the stored group are completed.
		base.ClaimReward();
		interior.CurrentQuest.CompleteObjectives(objectiveStatus);

		// In daily levels mode the group's objects are locked and can no longer be destroyed. In
		// regions mode they become destroyable, and the mode buttons are refreshed only when the
		// interior view is the current game state.
		switch(BuildProfile.Instance.CastawayHomeSettings.WorldMapMode) {
			case CastawayHomeSettings.WorldMapModes.DailyLevelsMode:
				interior.LockObjects(objectiveStatus);
				interior.SetObjectsDestroyable(false);
				break;

			case CastawayHomeSettings.WorldMapModes.WorldMapRegionsMode:
				interior.SetObjectsDestroyable(true);
				if(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView)) {
					RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorView>(v => v.UpdateWorldMapModeButtons());
				}
				break;
		}

		switch(objectiveStatus) {
			case Objective.ObjectiveStatuses.MainObjective:
				interior.CurrentQuest.HandleAnalyticsEvent(GAProgressionStatus.Complete, "mainObjectives");
				interior.CurrentQuest.HandleAnalyticsEvent(GAProgressionStatus.Complete, "mainReward");
				// Only a main-group claim completes the quest and adds one to the interior's
				// completion count. An optional claim only sends its analytics events.
				interior.CurrentQuest.CompleteQuest();
				interior.TimesCompleted++;
				break;
			case Objective.ObjectiveStatuses.OptionalObjective:
				interior.CurrentQuest.HandleAnalyticsEvent(GAProgressionStatus.Complete, "optionalObjectives");
				interior.CurrentQuest.HandleAnalyticsEvent(GAProgressionStatus.Complete, "optionalReward");
				break;
		}
	}

	public override void FailReward() {
		// The fail event goes out only while the reward is still available. An unavailable or
		// claimed reward fails silently.
		if(rewardState.Equals(RewardStates.IsAvailable)) {
			switch(objectiveStatus) {
				case Objective.ObjectiveStatuses.MainObjective:
					interior.CurrentQuest.HandleAnalyticsEvent(GAProgressionStatus.Fail, "mainReward");
					break;
				case Objective.ObjectiveStatuses.OptionalObjective:
					interior.CurrentQuest.HandleAnalyticsEvent(GAProgressionStatus.Fail, "optionalReward");
					break;
			}
		}
	}
	#endregion

	#region Specific Methods

	#endregion
}
