/*
 * Holds the serialized settings of the theme event manager: icon id, badge name and color, the
 * timed rating multiplier and the theme event list that the partial class's lookup methods index
 * by theme.
 */
using UnityEngine;

/// <summary>
/// Theme event manager instance
/// </summary>
public partial class ThemeEventManager : RENVEVIAManagerInstance<ThemeEventManager>
{
    #region Editor
    [Tooltip("The default theme icon identifier"), SerializeField, HideInInspector]
    private string defaultThemeIconId = "ThemeStorefront_color";

    [HideInInspector, Tooltip("The badge name"), SerializeField]
    private string badgeName = "Themes";

    /// <summary>
    /// The badge name color
    /// </summary>
    [HideInInspector, Tooltip("The badge name color"), SerializeField]
    private Color badgeNameColor = Color.white;

    /// <summary>
    /// Returned only for an active SpecificDates theme; otherwise 1 is used, so 2 doubles the
    /// rating.
    /// </summary>
    [HideInInspector, Tooltip("Rating bonus for active, time based theme events (1 = 100%)"), SerializeField]
    private float timedThemeEventRatingBonus = 2f;

    [HideInInspector, SerializeField]
    private ThemeEventDropDownList themeEvents = new ThemeEventDropDownList();
    #endregion
}
