/*
 * Shows one quest reward preview. Initialize maps every value of three enums to a child with the
 * same name under RewardPreview, RewardPreview/Currency and RewardText. It then caches the labels
 * and the rating widget inside those children and builds a booster pack preview under the
 * BoosterPack child. UpdateContent activates the child that matches the reward's type and the
 * child that matches the text type, and fills in only the widgets for the chosen case. Initialize
 * must run before UpdateContent, because the dictionaries and cached widgets are empty until then.
 */
using UnityEngine;

public class QuestRewardObjectContent : UIObject
{

    private BoosterPackObject boosterPackPreview;

    private UILabel gemsLabel;
    private UILabel pearlsLabel;
    private UILabel objectivesLabel;

    private AmountStatistics ratingStatistics;

    /// <summary>
    /// Filled in Initialize. Dictionary.Add throws if Initialize runs twice on the same instance.
    /// FindChild returns null for any enum value that has no matching child, and reading
    /// .gameObject from that null then throws.
    /// </summary>
    private System.Collections.Generic.Dictionary<RENVEVIAReward.RewardTypes, GameObject> rewardObjects = new System.Collections.Generic.Dictionary<RENVEVIAReward.RewardTypes, GameObject>();
    private System.Collections.Generic.Dictionary<PlayerCurrency.CurrencyTypes, GameObject> currencyObjects = new System.Collections.Generic.Dictionary<PlayerCurrency.CurrencyTypes, GameObject>();
    private System.Collections.Generic.Dictionary<QuestRewardObject.RewardTypes, GameObject> textObjects = new System.Collections.Generic.Dictionary<QuestRewardObject.RewardTypes, GameObject>();

    public override void Initialize()
    {
        base.Initialize();

        foreach (RENVEVIAReward.RewardTypes rewardType in System.Enum.GetValues(typeof(RENVEVIAReward.RewardTypes)))
            rewardObjects.Add(rewardType, transform.FindChild(string.Format("RewardPreview/{0}", rewardType)).gameObject);

        foreach (PlayerCurrency.CurrencyTypes currencyType in System.Enum.GetValues(typeof(PlayerCurrency.CurrencyTypes)))
            currencyObjects.Add(currencyType, transform.FindChild(string.Format("RewardPreview/Currency/{0}", currencyType)).gameObject);
        
        foreach(QuestRewardObject.RewardTypes rewardType in System.Enum.GetValues(typeof(QuestRewardObject.RewardTypes)))
            textObjects.Add(rewardType, transform.FindChild(string.Format("RewardText/{0}", rewardType)).gameObject);

        // The gems and pearls labels sit under their currency's child, so these lookups depend on
        // the Gems and Pearls entries added just above.
        gemsLabel = currencyObjects[PlayerCurrency.CurrencyTypes.Gems].transform.FindChild("GemsLabel").GetComponent<UILabel>();
        pearlsLabel = currencyObjects[PlayerCurrency.CurrencyTypes.Pearls].transform.FindChild("PearlsLabel").GetComponent<UILabel>();

        objectivesLabel = textObjects[QuestRewardObject.RewardTypes.QuestObjectives].transform.FindChild("ObjectivesLabel").GetComponent<UILabel>();

        ratingStatistics = textObjects[QuestRewardObject.RewardTypes.MinimumRating].transform.FindChild("RatingStatistics").GetComponent<AmountStatistics>();

        var boosterPackObject = Resources.Load<BoosterPackObject>("Prefabs/Objects/BoosterPackObject");
        // The preview is given the BoosterPack reward child's transform, so it sits inside the
        // object that UpdateContent toggles for booster pack rewards.
        boosterPackPreview = InstantiateUIObject<BoosterPackObject>(boosterPackObject,
        rewardObjects[RENVEVIAReward.RewardTypes.BoosterPack].transform,
        "BoosterPackObject",
        o =>
        {
                // The callback receives the new instance and initializes it with a null first
                // argument and the loaded prefab.
                o.Initialize(null, boosterPackObject);

        }, true);
    }

    public void UpdateContent(RENVEVIAReward questReward, QuestRewardObject.RewardTypes rewardType, Objective.ObjectiveStatuses objectiveStatus = Objective.ObjectiveStatuses.MainObjective)
    {
        // Each reward child is active only when its key equals the reward's type; the keys are
        // unique, so at most one shows.
        foreach (var reward in rewardObjects)
            reward.Value.SetActive(questReward.RewardType.Equals(reward.Key));

        switch (questReward.RewardType)
        {
            case RENVEVIAReward.RewardTypes.BoosterPack:

                boosterPackPreview.UpdateObject(questReward.BoosterPack, questReward.BoosterPackAmount, false);
                break;

            case RENVEVIAReward.RewardTypes.Currency:

                // The same one-of-many toggle, applied to the currency children by the reward's
                // currency type.
                foreach (var currency in currencyObjects)
                    currency.Value.SetActive(questReward.CurrencyType.Equals(currency.Key));

                // Both labels are written whatever the currency is, but only the one under the
                // active currency child is visible. Gems go through FormatAmount, while pearls
                // show the raw number, so 1500 appears as "1500" in the pearls label.
                gemsLabel.text = questReward.CurrencyAmount.FormatAmount();
                pearlsLabel.text = questReward.CurrencyAmount.ToString();

                break;
        }

        // The text children are toggled by the rewardType argument, independently of the reward's
        // own type.
        foreach (var textObject in textObjects)
            textObject.Value.SetActive(rewardType.Equals(textObject.Key));

        switch (rewardType)
        {
            case QuestRewardObject.RewardTypes.QuestObjectives:

                // Any status other than MainObjective gives "Optional Objectives"; the default
                // argument gives "Main Objectives".
                objectivesLabel.text = string.Format("{0} Objectives", objectiveStatus.Equals(Objective.ObjectiveStatuses.MainObjective) ? "Main" : "Optional");;
                break;

            case QuestRewardObject.RewardTypes.MinimumRating:

                // The cast assumes the reward is a RatingsReward whenever MinimumRating is chosen.
                // Any other runtime type throws InvalidCastException here.
                ratingStatistics.UpdateAmount(((RatingsReward)questReward).RequiredRating, true);
                break;
        }
    }

}
