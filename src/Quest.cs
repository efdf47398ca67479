/*
 * ScriptableObject describing a quest: identity and text, objectives, main and optional rewards,
 * ratings, and a rule for when it is available. State changes go through QuestState, which writes
 * into a lazily built Data table and schedules a world-map save. HandleGameData restores the state
 * and passes the saved sub-tables to the rewards, objectives and ratings. Starting, completing and
 * failing report GameAnalytics progression events keyed by the active world, the quest id and a
 * phase name. Several read-only properties count or test the states of the main, optional and
 * rating rewards.
 */
using GameAnalyticsSDK;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Security;

public class Quest : RENVEVIAScriptableObject
{
    #region Enums

    public enum AvailabilityTypes
    {
        AlwaysAvailable,
        ThemeDependencies,
        SpecificDates,
    }

    /// <summary>
    /// Saved as an int under quest_state, so the member order fixes what saved values mean; 0 is
    /// New.
    /// </summary>
    public enum QuestStates
    {
        New,
        Started,
        Completed,
        Failed
    }
    #endregion

    [Tooltip("THe identifier of the quest")]
    [SerializeField]
    [HideInInspector]
    private string id;

    [Tooltip("The name of the the quest")]
    [HideInInspector]
    [SerializeField]
    private string displayName;

    [Tooltip("THe description of the quest")]
    [SerializeField]
    [HideInInspector]
    private string description;

    [SerializeField]
    [HideInInspector]
    private RatingsData ratingsData = new RatingsData();

    [HideInInspector]
    [SerializeField]
    private AvailabilityTypes availabilityType;

    [Tooltip("The objectives of the quest")]
    [HideInInspector]
    [SerializeField]
    private ObjectiveDropDownList objectives = new ObjectiveDropDownList();

    /// <summary>
    /// Not serialized: a loaded asset starts as New and timesCompleted is kept only in memory,
    /// never written to Data.
    /// </summary>
    [NonSerialized]
    private QuestStates questState;
    [NonSerialized]
    private int timesCompleted;

    [HideInInspector]
    [SerializeField]
    private ObjectivesReward mainQuestReward = new ObjectivesReward();

    [HideInInspector]
    [SerializeField]
    private ObjectivesReward optionalQuestReward = new ObjectivesReward();

    [SerializeField]
    [HideInInspector]
    private List<ThemeEvent.Themes> themeDependencies = new List<ThemeEvent.Themes>();

    [HideInInspector]
    [SerializeField]
    private RENVEVIACalendarEvent calendarEvent = new RENVEVIACalendarEvent();

    /// <summary>
    /// Cache for the save table, built by Data on first access.
    /// </summary>
    [NonSerialized]
    private Hashtable data = null;

    #region Member Property Accessors and Mutators
    public string Id
    {
        get
        {
            return id;
        }
    }

    public string DisplayName
    {
        get
        {
            return displayName;
        }
    }

    public string Description
    {
        get
        {
            return description;
        }
    }

    public RatingsData RatingsData
    {
        get
        {
            return ratingsData;
        }
    }

    public ObjectivesReward MainQuestReward
    {
        get
        {
            return mainQuestReward;
        }
    }

    public ObjectivesReward OptionalQuestReward
    {
        get
        {
            return optionalQuestReward;
        }
    }

    public bool AllRewardsClaimed
    {
        get
        {
            // Requires all three rewards to be claimed, including the rating reward.
            return mainQuestReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsClaimed)
                && optionalQuestReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsClaimed)
                && ratingsData.RequiredRatingReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsClaimed);
        }
    }

    public bool RewardAvailable
    {
        get
        {
            // True when any one of the three rewards is available.
            return mainQuestReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsAvailable)
                || optionalQuestReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsAvailable)
                || ratingsData.RequiredRatingReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsAvailable);
        }
    }

    public int NumberOfRewardsAvailable
    {
        get
        {
            // Counts from 0 to 3. For example, main available, optional claimed and rating
            // available gives 2.
            int count = 0;

            if (mainQuestReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsAvailable))
                count++;

            if (optionalQuestReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsAvailable))
                count++;

            if (ratingsData.RequiredRatingReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsAvailable))
                count++;

            return count;
        }
    }
    
    public bool ObjectiveRewardsClaimed
    {
        get
        {
            // Ignores the rating reward, unlike AllRewardsClaimed.
            return mainQuestReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsClaimed)
                && optionalQuestReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsClaimed);
        }
    }

    /// <summary>
    /// Counts claimed rewards from 0 to 2, covering only the main and optional rewards.
    /// </summary>
    public int NumberOfObjectiveRewardsClaimed
    {
        get
        {
            int count = 0;

            if (mainQuestReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsClaimed))
                count++;

            if (optionalQuestReward.RewardState.Equals(RENVEVIAReward.RewardStates.IsClaimed))
                count++;

            return count;
        }
    }

    /// <summary>
    /// A fixed count that covers only the main and optional rewards, matching
    /// NumberOfObjectiveRewardsClaimed rather than the three rewards counted by
    /// NumberOfRewardsAvailable.
    /// </summary>
    public int NumberOfRewards
    {
        get
        {
            //Main + Optional rewards
            return 2;
        }
    }

    /// <summary>
    /// addedDays is passed on to the theme and calendar checks, so a later day can be tested.
    /// Unknown availability types count as unavailable.
    /// </summary>
    public bool IsAvailable(int addedDays = 0)
    {
        switch (availabilityType)
        {
            case AvailabilityTypes.AlwaysAvailable:
                return true;

            case AvailabilityTypes.ThemeDependencies:

                // Counts the listed themes that are not active. A positive count makes the quest
                // unavailable, and an empty dependency list leaves it available.
                if ((themeDependencies.FindAll(t => !ThemeEventManager.Instance.GetThemeEvent(t).IsActive(addedDays)).Count).IsPositive())
                    return false;

                return true;

            case AvailabilityTypes.SpecificDates:
                return calendarEvent.IsActive(addedDays);

            default:
                return false;
        }
    }

    public List<Objective> Objectives
    {
        get
        {
            // With as, the result is null if the list's runtime type is not List<Objective>.
            return objectives.List as List<Objective>;
        }
    }

    public QuestStates QuestState
    {
        get
        {
            return questState;
        }
        set
        {
            // Every assignment, including those made while loading, updates Data and schedules a
            // WorldMapData save with a 0.5f argument.
            questState = value;
            Data.Set("quest_state", (int)questState);

            GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
        }
    }

    public Hashtable Data
    {
        get
        {
            // Built once with state 0 (New) and the Data tables of the rewards, objectives and
            // ratings. Their contents are then saved through this one table.
            if (data.IsNullOrEmpty())
            {
                data = new Hashtable();
                data.Set("quest_state", 0);
                data.Set("main_reward_data", mainQuestReward.Data);
                data.Set("optional_reward_data", optionalQuestReward.Data);
                data.Set("objectives_data", objectives.ObjectivesData);
                data.Set("ratings_data", ratingsData.Data);
            }
                
            return data;
        }
    }

    #endregion

    #region Main Methods
    public void HandleGameData(Hashtable questData, Interior interior)
    {
        // Missing data is logged and the quest keeps its default state.
        if (questData.IsNullOrEmpty())
        {
            RENVEVIATools.LogError("[Quest] HandleGameData: GameData with id={0} not found",false, id);
            return;
        }

        // Goes through the property, so the restored state is written back to Data and a save is
        // scheduled.
        QuestState = (QuestStates)questData.Get("quest_state").ToInt();

        // Each reward gets the interior and its objective status, so it can re-check against the
        // objectives of that kind.
        mainQuestReward.HandleGameData(questData.GetHashtable("main_reward_data"), interior, Objective.ObjectiveStatuses.MainObjective);
        optionalQuestReward.HandleGameData(questData.GetHashtable("optional_reward_data"), interior, Objective.ObjectiveStatuses.OptionalObjective);
        objectives.HandleGameData(questData.GetHashtable("objectives_data"));
        ratingsData.HandleGameData(questData.GetHashtable("ratings_data"),interior);

    }

    public void StartQuest()
    {
        // Only a New quest can start. Repeated calls send no duplicate start events.
        if (QuestState.Equals(QuestStates.New))
        {
            QuestState = QuestStates.Started;

            //Submit progression event, Task Started
            HandleAnalyticsEvent(GAProgressionStatus.Start, "levelProgress");
            HandleAnalyticsEvent(GAProgressionStatus.Start, "mainObjectives");
            HandleAnalyticsEvent(GAProgressionStatus.Start, "optionalObjectives");
        }
    }

    //Updates the quest including its objectives
    public void UpdateQuest(Interior interior)
    {
        // Objectives are updated only while the quest is New. Any other state returns at once.
        if (!questState.Equals(QuestStates.New))
            return;
        
        objectives.List.HandleAction(o => o.UpdateObjective(interior));
    }

    public void UpdateRewards(Interior interior)
    {
        // Both rewards receive the full objective list together with the objective status they
        // cover.
        mainQuestReward.UpdateState(interior, objectives.List, Objective.ObjectiveStatuses.MainObjective);
        optionalQuestReward.UpdateState(interior, objectives.List, Objective.ObjectiveStatuses.OptionalObjective);
    }

    //Complete the quest
    public void CompleteQuest()
    {
        // There is no state check, so each call marks the quest Completed, raises timesCompleted
        // and reports a completion for levelProgress only.
        QuestState = QuestStates.Completed;
        timesCompleted++;

        //Submit progression event, Task Completed
        HandleAnalyticsEvent(GAProgressionStatus.Complete, "levelProgress");
    }

    public void CompleteObjectives(Objective.ObjectiveStatuses objectiveStatus)
    {
        // Every objective with the given status is set to TurnedIn.
        objectives.List.HandleAction(o => o.ObjectiveStatus.Equals(objectiveStatus),
            o => o.ObjectiveState = Objective.ObjectiveStates.TurnedIn);
    }

    //Fail the quest

    public void FailQuest()
    {
        // Sends fail events for all three phases, then fails the main and optional rewards; the
        // rating reward is left untouched.
        QuestState = QuestStates.Failed;

        //Submit progression event, Task Failed
        HandleAnalyticsEvent(GAProgressionStatus.Fail, "levelProgress");
        HandleAnalyticsEvent(GAProgressionStatus.Fail, "mainObjectives");
        HandleAnalyticsEvent(GAProgressionStatus.Fail, "optionalObjectives");

        mainQuestReward.FailReward();
        optionalQuestReward.FailReward();
    }

    public void HandleAnalyticsEvent(GAProgressionStatus progressionStatus, string phaseId)
    {
        // Progression events are tagged with the active world and this quest's id, plus the given
        // phase.
        AnalyticsManager.Instance.SubmitProgressionEvent(progressionStatus, WorldMapManager.Instance.ActiveWorld, id,phaseId);
    }

    public HashSet<string> GetObjectiveIds(Objective.ObjectiveStatuses objectiveStatus)
    {
        HashSet<string> objectiveIds = new HashSet<string>();
        // The HashSet keeps each id once, even if several matching objectives share it.
        Objectives.HandleAction(o => o.ObjectiveStatus.Equals(objectiveStatus), o => objectiveIds.Add(o.Id));

        return objectiveIds;
    }

    #endregion

}
