/*
 * Header for one day of the daily level calendar. Initialize caches the grid, the date block, the
 * reward icon and six labels by child path. UpdateStatistics restyles them for the given day, and
 * UpdateTime refreshes only the date title, so it can be called over and over. Initialize must run
 * once before either update, as both read the cached label dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyStatisticsHeader : UIObject {
    private Transform dateInfo;
    private UIGrid grid;
    private UISprite rewardSprite;

    private Vector3 defaultPosition;

    private Color activeColor = Color.white;
    private Color inactiveColor = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);

    private Dictionary<string, UILabel> uiLabels = new Dictionary<string, UILabel>();

    public override void Initialize() {
        base.Initialize();

        // Cached so that each UpdateStatistics call offsets from the same base position instead of
        // stacking offsets.
        defaultPosition = transform.localPosition;

        grid = transform.FindChild("Grid").GetComponent<UIGrid>();

        dateInfo = transform.FindChild("Grid/DateInfo");

        rewardSprite = transform.FindChild("Grid/RewardInfo/IconSprite").GetComponent<UISprite>();

        uiLabels.Add("CalendarTitle", transform.FindChild("Grid/CalendarInfo/TitleLabel").GetComponent<UILabel>());
        uiLabels.Add("CalendarSubtitle", transform.FindChild("Grid/CalendarInfo/SubtitleLabel").GetComponent<UILabel>());
        uiLabels.Add("DateTitle", transform.FindChild("Grid/DateInfo/TitleLabel").GetComponent<UILabel>());
        uiLabels.Add("DateSubtitle", transform.FindChild("Grid/DateInfo/SubtitleLabel").GetComponent<UILabel>());
        uiLabels.Add("RewardTitle", transform.FindChild("Grid/RewardInfo/TitleLabel").GetComponent<UILabel>());
        uiLabels.Add("RewardSubtitle", transform.FindChild("Grid/RewardInfo/SubtitleLabel").GetComponent<UILabel>());
	}

    public void UpdateStatistics(WorldMapDaySettings currentSettings) {
        // The subtitles and the date block appear only for today's entry.
        uiLabels["CalendarSubtitle"].gameObject.SetActive(currentSettings.IsToday);
        uiLabels["RewardSubtitle"].gameObject.SetActive(currentSettings.IsToday);
        dateInfo.gameObject.SetActive(currentSettings.IsToday);

        // Other days dim the reward icon and its title to half alpha.
        rewardSprite.color = currentSettings.IsToday ? activeColor : inactiveColor;
        uiLabels["RewardTitle"].color = currentSettings.IsToday ? activeColor : inactiveColor;

        uiLabels["CalendarTitle"].text = currentSettings.DisplayName;

        uiLabels["RewardTitle"].text = currentSettings.RewardsClaimed;

        UpdateTime(currentSettings);

        // Entries that are not today sit 21 units lower than the cached position.
        transform.localPosition = new Vector3(defaultPosition.x, defaultPosition.y - (currentSettings.IsToday ? 0 : 21), defaultPosition.z);
        // Asks the UIGrid to lay out its children again, since entries were shown or hidden above.
        grid.repositionNow = true;
    }

    public void UpdateTime(WorldMapDaySettings currentSettings) {
        uiLabels["DateTitle"].text = currentSettings.TimeFormatted;
    }
} // DailyStatisticsHeader
