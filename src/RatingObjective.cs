using UnityEngine;
using System.Linq;
using System.Collections;

#if UNITY_EDITOR
using UnityEditor;
#endif

[System.Serializable]
public class RatingObjective : RENVEVIAClass
{
    public enum ObjectiveTypes
    {
        NumberOfObjects,
        Theme,
        Category,
        Color,
    }

    public enum PointsFactorTypes
    {
        Percentage,
        FixedNumber,
    }

    public enum NumberOfObjectsTypes
    {
        IsEqual,
        GreaterThan,
        LessThan,
        BetweenRange,
    }

    public enum RatingStatuses
    {
        Like,
        Dislike,
    }

    [HideInInspector, SerializeField]
    ObjectiveTypes objectiveType;

#if UNITY_EDITOR
    [ConditionalField("objectiveType", ObjectiveTypes.Category)]
#endif
    [SerializeField, HideInInspector]
    ItemCategorySettings.ObjectCategories itemCategory = ItemCategorySettings.ObjectCategories.Unsorted;

#if UNITY_EDITOR
    [ConditionalField("objectiveType", ObjectiveTypes.Color)]
#endif
    [SerializeField, HideInInspector]
    ItemColorSettings.ColorTypes itemColor;

    [HideInInspector]
    [SerializeField]
    float percentage = 1;
    public float Percentage
    {
        get
        {
            if (objectiveType.Equals(ObjectiveTypes.Theme))
            {
                var themePercentage = percentage;
                RENVEVIAManagerInstance<GameManager>.Instance.HandleManagerMethod<ThemeEventManager>(delegate (ThemeEventManager t)
                {
                    themePercentage = percentage * t.TimedThemeEventRatingBonus(itemTheme);
                });
                return themePercentage;
            }
            else
                return percentage;
        }
    }

#if UNITY_EDITOR
    [ConditionalField("objectiveType", ObjectiveTypes.NumberOfObjects)]
#endif
    [HideInInspector]
    [SerializeField]
    NumberOfObjectsTypes numberOfObjectsType;

#if UNITY_EDITOR
    [ConditionalField("objectiveType", true, ObjectiveTypes.NumberOfObjects)]
#endif
    [HideInInspector]
    [SerializeField]
    int numberOfObjects;

#if UNITY_EDITOR
    [ConditionalField("numberOfObjectsType", false, NumberOfObjectsTypes.IsEqual)]
#endif
    [HideInInspector]
    [SerializeField]
    int minimumNumberOfObjects;

#if UNITY_EDITOR
    [ConditionalField("numberOfObjectsType", false, NumberOfObjectsTypes.IsEqual, NumberOfObjectsTypes.BetweenRange)]
#endif
    [SerializeField, HideInInspector]
    int maximumNumberOfObjects;

#if UNITY_EDITOR
    [ConditionalField("objectiveType", ObjectiveTypes.Theme)]
#endif
    [HideInInspector]
    [SerializeField]
    ThemeEvent.Themes itemTheme;

#if UNITY_EDITOR
    [ConditionalField("objectiveType", true, ObjectiveTypes.NumberOfObjects)]
#endif
    [HideInInspector]
    [SerializeField]
    int numberOfPoints;
    public int NumberOfPoints
    {
        get
        {
            return numberOfPoints;
        }
    }

    bool newlyDiscovered;
    public bool NewlyDiscovered
    {
        get
        {
            if (newlyDiscovered)
            {
                newlyDiscovered = false;
                return true;
            }
            return false;
        }
    }

    [System.NonSerialized]
    bool isVisible;
    public bool IsVisible
    {
        get
        {
            return isVisible;
        }
        set
        {
            isVisible = value;
            Data.Set("is_visible", isVisible);
            GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
        }
    }

    string formattedObjectiveId;
    public string FormattedObjectiveId
    {
        get
        {
            if (string.IsNullOrEmpty(formattedObjectiveId))
            {
                switch (objectiveType)
                {
                    case ObjectiveTypes.NumberOfObjects:
                        switch (numberOfObjectsType)
                        {
                            case NumberOfObjectsTypes.IsEqual:
                                formattedObjectiveId = string.Format("{0}_{1}_{2}", objectiveType, numberOfObjectsType, numberOfObjects);
                                break;
                            case NumberOfObjectsTypes.GreaterThan:
                                formattedObjectiveId = string.Format("{0}_{1}_{2}", objectiveType, numberOfObjectsType, minimumNumberOfObjects);
                                break;
                            case NumberOfObjectsTypes.LessThan:
                                formattedObjectiveId = string.Format("{0}_{1}_{2}", objectiveType, numberOfObjectsType, maximumNumberOfObjects);
                                break;
                            case NumberOfObjectsTypes.BetweenRange:
                                formattedObjectiveId = string.Format("{0}_{1}_{2}_{3}", objectiveType, numberOfObjectsType, minimumNumberOfObjects, maximumNumberOfObjects);
                                break;
                        }
                        break;
                    case ObjectiveTypes.Theme:
                        formattedObjectiveId = string.Format("{0}_{1}", objectiveType, itemTheme);
                        break;
                    case ObjectiveTypes.Category:
                        formattedObjectiveId = string.Format("{0}_{1}", objectiveType, itemCategory);
                        break;
                    case ObjectiveTypes.Color:
                        formattedObjectiveId = string.Format("{0}_{1}", objectiveType, itemColor);
                        break;
                }
            }
            return formattedObjectiveId;
        }
    }

    static string singularItem = "item";
    static string pluralItem = "items";
    string formattedObjectiveString;
    public string FormattedObjectiveString
    {
        get
        {
            if (string.IsNullOrEmpty(formattedObjectiveString))
            {
                switch (objectiveType)
                {
                    case ObjectiveTypes.NumberOfObjects:
                        switch (numberOfObjectsType)
                        {
                            case NumberOfObjectsTypes.IsEqual:
                                formattedObjectiveString = string.Format("{0} {1} total", numberOfObjects, numberOfObjects.IsSingular() ? singularItem : pluralItem);
                                break;
                            case NumberOfObjectsTypes.GreaterThan:
                                formattedObjectiveString = string.Format("More than {0} {1}", minimumNumberOfObjects, minimumNumberOfObjects.IsSingular() ? singularItem : pluralItem);
                                break;
                            case NumberOfObjectsTypes.LessThan:
                                formattedObjectiveString = string.Format("Less than {0} {1}", maximumNumberOfObjects, maximumNumberOfObjects.IsSingular() ? singularItem : pluralItem);
                                break;
                            case NumberOfObjectsTypes.BetweenRange:
                                formattedObjectiveString = string.Format("Between {0}-{1} {2}", minimumNumberOfObjects, maximumNumberOfObjects, pluralItem);
                                break;
                        }
                        break;
                    case ObjectiveTypes.Theme:
                        var themeDisplayName = itemTheme.ToString();
                        if (RENVEVIAManagerInstance<GameManager>.Instance.Exists())
                            RENVEVIAManagerInstance<GameManager>.Instance.HandleManagerMethod<ThemeEventManager>(delegate (ThemeEventManager t)
                            {
                                themeDisplayName = t.GetThemeEvent(itemTheme).DisplayName;
                            });
                        formattedObjectiveString = string.Format("{0} {1}", themeDisplayName, pluralItem);
                        break;
                    case ObjectiveTypes.Category:
                        var categoryName = itemCategory.ToString();
                        if (RENVEVIAManagerInstance<GameManager>.Instance.Exists())
                            RENVEVIAManagerInstance<GameManager>.Instance.HandleManagerMethod<ItemManager>(delegate (ItemManager i)
                            {
                                categoryName = i.GetCategorySettings(itemCategory).GetDisplayName(false);
                            });
                        formattedObjectiveString = categoryName.Capitalize();
                        break;
                    case ObjectiveTypes.Color:
                        var colorName = itemColor.ToString();
                        if (RENVEVIAManagerInstance<GameManager>.Instance.Exists())
                            RENVEVIAManagerInstance<GameManager>.Instance.HandleManagerMethod<ItemManager>(delegate (ItemManager i)
                            {
                                colorName = i.GetColorSettings(itemColor).DisplayName;
                            });
                        formattedObjectiveString = string.Format("{0} {1}", colorName, pluralItem);
                        break;
                }
            }
            return formattedObjectiveString;
        }
    }

    [System.NonSerialized]
    float totalBonusScore;
    public int TotalBonusScore
    {
        get
        {
            return Mathf.RoundToInt(totalBonusScore);
        }
        set
        {
            totalBonusScore = value;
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
                    { "is_visible", false },
                };
            }
            return data;
        }
    }

    public void HandleGameData(Hashtable ratingsData)
    {
        if (ratingsData.IsNullOrEmpty())
        {
            RENVEVIATools.LogError("[RatingObjective] HandleGameData: GameData with id={0} not found", false, FormattedObjectiveId);
            return;
        }
        IsVisible = ratingsData.Get("is_visible").ToBool();
    }

    public bool IsMatch(ResourceData resourceData, int baseRating = 0, bool handleNewlyDiscovered = true)
    {
        var isMatch = false;
        switch (objectiveType)
        {
            case ObjectiveTypes.Theme:
                isMatch = ((ThemeEvent.Themes)resourceData.Theme).Equals(itemTheme);
                break;
            case ObjectiveTypes.Category:
                isMatch = ((ItemCategorySettings.ObjectCategories)resourceData.Categories).HasFlag(itemCategory);
                break;
            case ObjectiveTypes.Color:
                isMatch = resourceData.AppliedColors.Contains(itemColor);
                break;
        }
        if (isMatch)
        {
            if (!isVisible)
            {
                IsVisible = true;
                if (handleNewlyDiscovered)
                    newlyDiscovered = true;
            }
            totalBonusScore += baseRating * Percentage;
        }
        return isMatch;
    }

    public bool IsMatch(ItemObjectSettings itemObjectSettings, int baseRating = 0, bool handleNewlyDiscovered = true)
    {
        var isMatch = false;
        switch (objectiveType)
        {
            case ObjectiveTypes.Theme:
                isMatch = itemObjectSettings.Theme.Equals(itemTheme);
                break;
            case ObjectiveTypes.Category:
                isMatch = itemObjectSettings.ObjectCategory.HasFlag(itemCategory);
                break;
            case ObjectiveTypes.Color:
                isMatch = itemObjectSettings.AppliedColors.Contains(itemColor);
                break;
        }
        if (isMatch)
        {
            if (!isVisible)
            {
                IsVisible = true;
                if (handleNewlyDiscovered)
                    newlyDiscovered = true;
            }
            totalBonusScore += baseRating * Percentage;
        }
        return isMatch;
    }

    public bool IsMatch(int numberOfItems, bool handleNewlyDiscovered = true)
    {
        var isMatch = false;
        switch (objectiveType)
        {
            case ObjectiveTypes.NumberOfObjects:
                switch (numberOfObjectsType)
                {
                    case NumberOfObjectsTypes.IsEqual:
                        isMatch = numberOfObjects.Equals(numberOfItems);
                        break;
                    case NumberOfObjectsTypes.GreaterThan:
                        isMatch = numberOfItems > minimumNumberOfObjects;
                        break;
                    case NumberOfObjectsTypes.LessThan:
                        isMatch = numberOfItems < maximumNumberOfObjects;
                        break;
                    case NumberOfObjectsTypes.BetweenRange:
                        isMatch = numberOfItems > minimumNumberOfObjects && numberOfItems < maximumNumberOfObjects;
                        break;
                }
                break;
        }
        if (isMatch)
        {
            if (!isVisible)
            {
                IsVisible = true;
                if (handleNewlyDiscovered)
                    newlyDiscovered = true;
            }
            totalBonusScore += numberOfPoints;
        }
        return isMatch;
    }
}
