using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The settings of a day of the week in the daily levels mode: its levels and the colors of the level select tab.
/// </summary>
[Serializable]
public class WorldMapDaySettings : RENVEVIAClass {

	#region Fields
	[Tooltip("The day of the week")]
	[SerializeField] private DayOfWeek day;
	[Tooltip("The name of the day")]
	[SerializeField] private string displayName;
	[Tooltip("The background pattern sprite of the level select tab")]
	[SerializeField] private string backgroundPatternSprite;

	[SerializeField] private Color headerBarColor = Color.white;
	[SerializeField] private Color tabActiveColor = Color.white;
	[SerializeField] private Color tabActiveHighlightColor = Color.white;
	[SerializeField] private Color tabInactiveColor = Color.white;
	[SerializeField] private Color tabInactiveIconColor = Color.white;
	[SerializeField] private Color nextDayButtonColor = Color.white;
	[SerializeField] private Color previousDayButtonColor = Color.white;
	[SerializeField] private Color contentTitleBarColor = Color.white;
	[SerializeField] private Color contentShadowColor = Color.white;
	[SerializeField] private Color contentInactiveButtonColor = Color.white;
	[SerializeField] private Color contentInactiveButtonShadowColor = Color.white;
	[SerializeField] private Color levelButtonColor = Color.white;
	[SerializeField] private Color levelButtonShadowColor = Color.white;
	[SerializeField] private Color pageIndicatorColor = Color.white;
	#endregion

	#region Properties
	/// <summary>
	/// Whether the day is today.
	/// </summary>
	public bool IsToday { get { return day.Equals(RENVEVIATimeData.Today); } }

	/// <summary>
	/// The name of the day.
	/// </summary>
	public string DisplayName { get { return displayName; } }

	/// <summary>
	/// The time left of today, or the time until the day starts.
	/// </summary>
	public string TimeFormatted {
		get { return RENVEVIATimeData.TimeLeft(RENVEVIATimeData.LocalTime.Date.AddDays(IsToday ? 1 : DaysFromToday)).FormatTime(RENVEVIAIntExtension.TimeNotations.Short); }
	}

	/// <summary>
	/// The objective rewards claimed of the day's levels, as "claimed/total".
	/// </summary>
	public string RewardsClaimed {
		get {
			int rewardsClaimed = 0, rewards = 0;
			InteriorLevels.HandleAction(i => {
				rewardsClaimed += i.CurrentQuest.NumberOfObjectiveRewardsClaimed;
				rewards += i.CurrentQuest.NumberOfRewards;
			});
			return string.Format("{0}/{1}", rewardsClaimed, rewards);
		}
	}

	/// <summary>
	/// The levels of the day: the first enabled levels that are available on that day.
	/// </summary>
	public List<Interior> InteriorLevels {
		get {
			List<Interior> interiorLevels = RENVEVIAManagerInstance<WorldMapManager>.Instance.EnabledLevels.FindAll(i => i.IsAvailable(DaysFromToday));
			return interiorLevels.GetRange(0, interiorLevels.Count.Max(BuildProfile.Instance.CastawayHomeSettings.LevelsPerDay));
		}
	}

	/// <summary>The background pattern sprite of the level select tab.</summary>
	public string BackgroundPatternSprite { get { return backgroundPatternSprite; } }
	/// <summary>The header bar color of the level select tab.</summary>
	public Color HeaderBarColor { get { return headerBarColor; } }
	/// <summary>The tab active color of the level select tab.</summary>
	public Color TabActiveColor { get { return tabActiveColor; } }
	/// <summary>The tab active highlight color of the level select tab.</summary>
	public Color TabActiveHighlightColor { get { return tabActiveHighlightColor; } }
	/// <summary>The tab inactive color of the level select tab.</summary>
	public Color TabInactiveColor { get { return tabInactiveColor; } }
	/// <summary>The tab inactive icon color of the level select tab.</summary>
	public Color TabInactiveIconColor { get { return tabInactiveIconColor; } }
	/// <summary>The next day button color of the level select tab.</summary>
	public Color NextDayButtonColor { get { return nextDayButtonColor; } }
	/// <summary>The previous day button color of the level select tab.</summary>
	public Color PreviousDayButtonColor { get { return previousDayButtonColor; } }
	/// <summary>The content title bar color of the level select tab.</summary>
	public Color ContentTitleBarColor { get { return contentTitleBarColor; } }
	/// <summary>The content shadow color of the level select tab.</summary>
	public Color ContentShadowColor { get { return contentShadowColor; } }
	/// <summary>The content inactive button color of the level select tab.</summary>
	public Color ContentInactiveButtonColor { get { return contentInactiveButtonColor; } }
	/// <summary>The content inactive button shadow color of the level select tab.</summary>
	public Color ContentInactiveButtonShadowColor { get { return contentInactiveButtonShadowColor; } }
	/// <summary>The level button color of the level select tab.</summary>
	public Color LevelButtonColor { get { return levelButtonColor; } }
	/// <summary>The level button shadow color of the level select tab.</summary>
	public Color LevelButtonShadowColor { get { return levelButtonShadowColor; } }
	/// <summary>The page indicator color of the level select tab.</summary>
	public Color PageIndicatorColor { get { return pageIndicatorColor; } }

	private int DaysFromToday { get { return ((int)day - (int)RENVEVIATimeData.Today + 7) % 7; } }
	#endregion
}

/// <summary>
/// The settings of the days of the week, Sunday first.
/// </summary>
[Serializable]
public class WorldMapDaySettingsDropDownList : RENVEVIASelectionDropDownList<WorldMapDaySettings> {

	#region Methods
	public WorldMapDaySettingsDropDownList() : base(true) { }
	#endregion
}
