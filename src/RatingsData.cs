using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

[System.Serializable]
public class RatingsData : RENVEVIAClass
{
    static List<RatingsData> availableRatingsData = new List<RatingsData>();
    public static List<RatingsData> AvailableRatingsData
    {
        get
        {
            return availableRatingsData;
        }
    }

    static double earnedGemsDuringBoostTotal = 0;
    public static double EarnedGemsDuringBoostTotal
    {
        get
        {
            return earnedGemsDuringBoostTotal;
        }
        set
        {
            earnedGemsDuringBoostTotal = value;
        }
    }

    [SerializeField, HideInInspector]
    RENVEVIATools.VariableModes refreshTimeMode;

#if UNITY_EDITOR
    [ConditionalField(UnityConditionalAttribute.ConditionType.VariableModeLocal, "refreshTimeMode")]
#endif
    [Tooltip("Time (in s) it takes to refresh the gems earned"), HideInInspector, SerializeField]
    float refreshTime = 10.0f;

    static PowerUp activePowerUp = null;
    public static PowerUp ActivePowerUp
    {
        get
        {
            return activePowerUp;
        }
        set
        {
            var shouldUpdateGemsEarned = value.Exists();
            availableRatingsData.HandleAction(delegate (RatingsData r)
            {
                if (shouldUpdateGemsEarned)
                    r.UpdateGemsEarned();
                else
                    r.UpdateLastUpdate();
            });
            activePowerUp = value;
        }
    }

    public float RefreshTime
    {
        get
        {
            return refreshTimeMode.Equals(RENVEVIATools.VariableModes.Global) ? BuildProfile.Instance.CastawayHomeSettings.DefaultRefreshTime : refreshTime;
        }
    }
    public float CurrentRefreshTime
    {
        get
        {
            return activePowerUp.Exists() ? activePowerUp.Time : this.RefreshTime;
        }
    }

    [SerializeField, HideInInspector]
    RENVEVIATools.VariableModes gemsConversionPercentageMode;

#if UNITY_EDITOR
    [ConditionalField(UnityConditionalAttribute.ConditionType.VariableModeLocal, "gemsConversionPercentageMode")]
#endif
    [Tooltip("% of the rating converted to gems"), SerializeField, HideInInspector]
    float gemsConversionPercentage = 0.75f;
    public float GemsConversionPercentage
    {
        get
        {
            return gemsConversionPercentageMode.Equals(RENVEVIATools.VariableModes.Global) ? BuildProfile.Instance.CastawayHomeSettings.DefaultGemsConversionPercentage : gemsConversionPercentage;
        }
    }

    [SerializeField, HideInInspector]
    RENVEVIATools.VariableModes synergyPercentageMode;

#if UNITY_EDITOR
    [ConditionalField(UnityConditionalAttribute.ConditionType.VariableModeLocal, "synergyPercentageMode")]
#endif
    [SerializeField, HideInInspector]
    float synergyPercentage = 1.5f;
    public float SynergyPercentage
    {
        get
        {
            return synergyPercentageMode.Equals(RENVEVIATools.VariableModes.Global) ? BuildProfile.Instance.CastawayHomeSettings.DefaultSynergyPercentage : synergyPercentage;
        }
    }

    [SerializeField, HideInInspector]
    RENVEVIATools.VariableModes repetitionLimitMode;

#if UNITY_EDITOR
    [ConditionalField(UnityConditionalAttribute.ConditionType.VariableModeLocal, "repetitionLimitMode")]
#endif
    [SerializeField, HideInInspector]
    int repetitionLimit = 5;
    public int RepetitionLimit
    {
        get
        {
            return repetitionLimitMode.Equals(RENVEVIATools.VariableModes.Global) ? BuildProfile.Instance.CastawayHomeSettings.DefaultRepetitionLimit : repetitionLimit;
        }
    }

    [SerializeField, HideInInspector]
    RENVEVIATools.VariableModes repetitionPercentageMode;

#if UNITY_EDITOR
    [ConditionalField(UnityConditionalAttribute.ConditionType.VariableModeLocal, "repetitionPercentageMode")]
#endif
    [SerializeField, HideInInspector]
    float repetitionPercentage = 0.75f;
    public float RepetitionPercentage
    {
        get
        {
            return repetitionPercentageMode.Equals(RENVEVIATools.VariableModes.Global) ? BuildProfile.Instance.CastawayHomeSettings.DefaultRepetitionPercentage : repetitionPercentage;
        }
    }

    [SerializeField, HideInInspector]
    RatingObjectiveDropDownList likedRatingObjectives = new RatingObjectiveDropDownList();
    public List<RatingObjective> LikedRatingObjectives
    {
        get
        {
            return likedRatingObjectives.List;
        }
    }

    [SerializeField, HideInInspector]
    RatingObjectiveDropDownList dislikedRatingObjectives = new RatingObjectiveDropDownList();
    public List<RatingObjective> DislikedRatingObjectives
    {
        get
        {
            return dislikedRatingObjectives.List;
        }
    }

    [SerializeField, HideInInspector]
    RatingsReward requiredRatingReward = new RatingsReward();
    public RatingsReward RequiredRatingReward
    {
        get
        {
            return requiredRatingReward;
        }
    }

    [System.NonSerialized]
    int currentRating;
    public int CurrentRating
    {
        get
        {
            return currentRating;
        }
    }

    [System.NonSerialized]
    double gemsPerHour;
    public double GemsPerHour
    {
        get
        {
            return gemsPerHour;
        }
    }

    [System.NonSerialized]
    string lastUpdate = string.Empty;
    public string LastUpdate
    {
        set
        {
            lastUpdate = value;
            Data.Set("last_update", value);
            GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
        }
    }

    [System.NonSerialized]
    double earnedGems;
    public double EarnedGems
    {
        get
        {
            return earnedGems;
        }
        set
        {
            earnedGems = value;
            Data.Set("earned_gems", earnedGems.ToString());
            GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
        }
    }
    public double EarnedGemsRounded
    {
        get
        {
            return activePowerUp.Exists() ? EarnedGemsDuringBoostRounded : System.Math.Round(earnedGems);
        }
    }

    [System.NonSerialized]
    double earnedGemsDuringBoost;
    public double EarnedGemsDuringBoost
    {
        get
        {
            return earnedGemsDuringBoost;
        }
        set
        {
            earnedGemsDuringBoost = value;
        }
    }
    public double EarnedGemsDuringBoostRounded
    {
        get
        {
            return System.Math.Round(earnedGemsDuringBoost);
        }
    }

    [System.NonSerialized]
    WorldMapStructurePlot worldMapStructurePlot;
    public WorldMapStructurePlot WorldMapStructurePlot
    {
        get
        {
            return worldMapStructurePlot;
        }
        set
        {
            worldMapStructurePlot = value;
        }
    }

    [System.NonSerialized]
    Interior interior;
    public Interior Interior
    {
        get
        {
            return interior;
        }
    }

    [System.NonSerialized]
    Hashtable data;
    public Hashtable Data
    {
        get
        {
            if (data.IsNullOrEmpty())
            {
                data = new Hashtable
                {
                    { "last_update", string.Empty},
                    { "earned_gems", string.Empty},
                    { "reward_data", requiredRatingReward.Data},
                    { "like_objectives", likedRatingObjectives.RatingData},
                    { "dislike_objectives", dislikedRatingObjectives.RatingData},
                };
            }
            return data;
        }
    }

    public void HandleGameData(Hashtable ratingsData, Interior interior)
    {
        if (ratingsData.IsNullOrEmpty())
        {
            RENVEVIATools.LogError("[RatingsData] HandleGameData: GameData with id={0} not found", false, interior.Id);
            return;
        }
        LastUpdate = ratingsData.Get("last_update");
        EarnedGems = ratingsData.Get("earned_gems").ToDouble();
        requiredRatingReward.HandleGameData(ratingsData.GetHashtable("reward_data"), interior);
        likedRatingObjectives.HandleGameData(ratingsData.GetHashtable("like_objectives"));
        dislikedRatingObjectives.HandleGameData(ratingsData.GetHashtable("dislike_objectives"));
    }

    public void Register()
    {
        availableRatingsData.SafelyAdd(this);
    }

    public void UpdateGemsEarned()
    {
        if (!string.IsNullOrEmpty(lastUpdate))
        {
            var now = RENVEVIATimeData.DateAndTime;
            var secondsElapsed = RENVEVIATimeData.GetSecondsElapsed(lastUpdate, now);
            var timeFactor = RENVEVIAFloatExtension.Max(secondsElapsed, activePowerUp.Exists() ? activePowerUp.Time : BuildProfile.Instance.CastawayHomeSettings.MaxOfflineBonusTime * 60) / 3600.0f;
            if (activePowerUp.Exists())
                earnedGemsDuringBoost = (timeFactor * gemsPerHour * activePowerUp.Multiplier).Min(secondsElapsed.IsPositive() ? 1 : 0);
            else
                EarnedGems += timeFactor * gemsPerHour;
        }
        UpdateLastUpdate();
    }

    public void UpdateLastUpdate()
    {
        LastUpdate = RENVEVIATimeData.DateAndTime;
    }

    public void UpdateRating(Interior interior, bool fromData = false, bool fromEditor = false, bool handleNewlyDiscovered = true)
    {
        this.interior = interior;

        currentRating = 0;
        likedRatingObjectives.List.HandleAction(delegate (RatingObjective o)
        {
            o.TotalBonusScore = 0;
        });
        dislikedRatingObjectives.List.HandleAction(delegate (RatingObjective o)
        {
            o.TotalBonusScore = 0;
        });

        var ratableObjects = new List<ItemObjectSettings>();
        if (!fromEditor)
            interior.FillObjects(ratableObjects);
        else
            interior.FillTemplateDataObjects(ratableObjects);

        likedRatingObjectives.List.HandleAction(delegate (RatingObjective r)
        {
            return r.IsMatch(ratableObjects.Count, handleNewlyDiscovered);
        }, delegate (RatingObjective r)
        {
            currentRating += r.NumberOfPoints;
        });

        dislikedRatingObjectives.List.HandleAction(delegate (RatingObjective r)
        {
            return r.IsMatch(ratableObjects.Count, handleNewlyDiscovered);
        }, delegate (RatingObjective r)
        {
            currentRating -= r.NumberOfPoints;
        });

        var ratingObjectsData = new Dictionary<string, RatingObjectData>();
        foreach (var ratableObjectItem in ratableObjects)
        {
            var ratableObject = ratableObjectItem;
            if (ratingObjectsData.ContainsKey(ratableObject.Id))
                ratingObjectsData[ratableObject.Id].NumberOfItems++;
            else
            {
                var baseRating = 0;
                if (!fromEditor)
                    baseRating = RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings(ratableObject.RaritySetting).BaseRating;
                else
                    RENVEVIAManagerInstance<GameManager>.Instance.HandleManagerMethod<ItemManager>(delegate (ItemManager i)
                    {
                        baseRating = i.GetRaritySettings(ratableObject.RaritySetting).BaseRating;
                    });
                var itemRating = (float)baseRating;
                likedRatingObjectives.List.HandleAction(delegate (RatingObjective r)
                {
                    return r.IsMatch(ratableObject, baseRating, handleNewlyDiscovered);
                }, delegate (RatingObjective r)
                {
                    itemRating += baseRating * r.Percentage;
                });
                dislikedRatingObjectives.List.HandleAction(delegate (RatingObjective r)
                {
                    return r.IsMatch(ratableObject, baseRating, handleNewlyDiscovered);
                }, delegate (RatingObjective r)
                {
                    itemRating -= baseRating * r.Percentage;
                });
                var roundedRating = Mathf.RoundToInt(itemRating);
                ratingObjectsData.Add(ratableObject.Id, new RatingObjectData(roundedRating, baseRating));
            }
        }
        var totalNumberOfItemsWithSynergyBonus = 0;
        var totalScoreOfItemsWithSynergyBonus = 0;
        foreach (var ratingObjectData in ratingObjectsData)
        {
            var ratingObjectDataScore = ratingObjectData.Value.GetTotalScore(RepetitionLimit, RepetitionPercentage);
            currentRating += ratingObjectDataScore;
            if (ratingObjectData.Value.SynergyBonusApplicable)
            {
                totalNumberOfItemsWithSynergyBonus += ratingObjectData.Value.NumberOfItems;
                totalScoreOfItemsWithSynergyBonus += ratingObjectDataScore;
            }
        }
        if (totalNumberOfItemsWithSynergyBonus > 1)
            currentRating += Mathf.RoundToInt(totalScoreOfItemsWithSynergyBonus * SynergyPercentage);

        currentRating = currentRating.Min(0);
        gemsPerHour = Mathf.RoundToInt(currentRating * GemsConversionPercentage);

        if (!fromEditor)
        {
            if (!fromData)
                UpdateLastUpdate();
            requiredRatingReward.UpdateState(interior, currentRating);
            if (RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView))
                RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorView>(delegate (InteriorView v)
                {
                    v.UpdateWorldMapModeButtons();
                });
        }
    }

    public void RedeemEarnedGems(Interior interior)
    {
        if (activePowerUp.Exists())
        {
            var roundedEarnedGemsDuringBoost = EarnedGemsDuringBoostRounded;
            RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.AddCurrency(PlayerCurrency.CurrencyTypes.Gems, roundedEarnedGemsDuringBoost, "earnedGemsDuringBoost", interior.Id);
            earnedGemsDuringBoostTotal += roundedEarnedGemsDuringBoost;
            earnedGemsDuringBoost = 0;
        }
        else
        {
            RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.AddCurrency(PlayerCurrency.CurrencyTypes.Gems, EarnedGemsRounded, "earnedGemsFromRating", interior.Id);
            EarnedGems = 0;
        }
    }
}
