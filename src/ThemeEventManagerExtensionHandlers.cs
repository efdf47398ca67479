using System.Collections.Generic;

#region ThemeEventManager: Extension
/// <summary>
/// Theme event manager extension
/// </summary>
public partial class ThemeEventManager
{
    #region Members
    /// <summary>
    /// Filled lazily by GetThemeEvent. Later changes to themeEvents are not picked up once it holds
    /// entries.
    /// </summary>
    private Dictionary<ThemeEvent.Themes, ThemeEvent> themeEventDictionary = new Dictionary<ThemeEvent.Themes, ThemeEvent>();
    #endregion

    #region Properties
    /// <summary>
    /// Gets the default theme icon id.
    /// </summary>
    public string DefaultThemeIconId { get { return defaultThemeIconId; } }

    /// <summary>
    /// Gets the name of the badge.
    /// </summary>
    public string BadgeName { get { return badgeName; } }

    /// <summary>
    /// Gets the color of the badge name.
    /// </summary>
    public UnityEngine.Color BadgeNameColor { get { return badgeNameColor; } }

    /// <summary>
    /// Gets the shortest active theme event.
    /// </summary>
    public ThemeEvent GetShortestActiveThemeEvent
    {
        get
        {
            // Only SpecificDates events are considered, so an AlwaysAvailable event is never
            // returned here.
            List<ThemeEvent> activeList = themeEvents.List.FindAll(t => t.ThemeEventType.Equals(ThemeEvent.ThemeEventTypes.SpecificDates) && t.IsActive());
            if (activeList.IsNullOrEmpty()) { return null; }
            if (activeList.Count.IsSingular()) { return activeList.First(); }
            else // Handle multiple actives.
            {
                ThemeEvent shortestThemeEvent = null;
                activeList.HandleAction(t =>
                {
                    // The strict < keeps the event seen first when two have equal TimeLeft.
                    shortestThemeEvent = (shortestThemeEvent.IsNullOrEmpty() || t.TimeLeft < shortestThemeEvent.TimeLeft) ? t : shortestThemeEvent;
                });
                return shortestThemeEvent;
            }
        }
    }
    #endregion

    #region Member: GetThemeEvent
    /// <summary>
    /// Gets the theme event.
    /// </summary>
    /// <param name="theme">The theme.</param>
    public ThemeEvent GetThemeEvent(ThemeEvent.Themes theme)
    {
        if (themeEventDictionary.IsNullOrEmpty())
        {
            // Dictionary.Add throws on a duplicate key, so each theme may appear at most once in
            // the list. If the list is empty, this rebuild is attempted on every call.
            foreach (ThemeEvent evt in themeEvents.List) { themeEventDictionary.Add(evt.Theme, evt); }
        }
        // Returns null for a theme with no configured event.
        return themeEventDictionary.TryGetValue(theme, out ThemeEvent themeEvent) ? themeEvent : null;
    }

    /// <summary>
    /// Calculates the rating bonus.
    /// </summary>
    /// <param name="theme">The theme.</param>
    public float TimedThemeEventRatingBonus(ThemeEvent.Themes theme)
    {
        ThemeEvent evt = GetThemeEvent(theme);
        // Returns 1 (no change) for unknown, AlwaysAvailable or inactive themes.
        return (evt.Exists() && (evt.ThemeEventType.Equals(ThemeEvent.ThemeEventTypes.SpecificDates)) && evt.IsActive()) ? timedThemeEventRatingBonus : 1f;
    }
    #endregion

    #region Member: GetThemeEventRarity
    /// <summary>
    /// Gets the theme event rarity.
    /// </summary>
    /// <param name="theme">The theme.</param>
    public ItemRaritySettings.RaritySettings GetThemeEventRarity(ThemeEvent.Themes theme)
    {
        ThemeEvent evt = GetThemeEvent(theme);
        // A theme with no configured event counts as Common.
        return (evt.Exists()) ? evt.RaritySetting : ItemRaritySettings.RaritySettings.Common;
    }
    #endregion

    #region Member: GetThemeEventSprite
    /// <summary>
    /// Gets the theme event sprite.
    /// </summary>
    /// <param name="theme">The theme.</param>
    public string GetThemeEventSprite(ThemeEvent.Themes theme)
    {
        return defaultThemeIconId;
    }
    #endregion
}
#endregion
