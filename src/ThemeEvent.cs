using System;
using UnityEngine;

/// <summary>
/// Theme event
/// </summary>
[Serializable]
public class ThemeEvent : RENVEVIAClass
{
    #region ThemeEvent  Enums
    /// <summary>
    /// Theme event types
    /// </summary>
    public enum ThemeEventTypes
    {
        /// <summary>
        /// Unity stores enum fields by their integer value, so inserting or reordering members
        /// changes which type existing assets refer to.
        /// </summary>
        AlwaysAvailable,
        SpecificDates
    }

    /// <summary>
    /// Unity stores enum fields by their integer value, so inserting or reordering members changes
    /// which theme existing data refers to. Default is first and is the value of default(Themes).
    /// </summary>
    public enum Themes
    {
        Default,

        AnimalDay,
        Autumn,
        Basic,
        Boutique,
        Carnaval,
        China,
        Christmas,
        Easter,
        Eco,
        Fairytale,
        FathersDay, 
        French,
        Gardening,
        GlamRock,
        Halloween,
        Hospital,
        Japanese,
        JazzDay,
        Kitchen,
        Medieval,
        MothersDay,
        MuseumDay,
        Nautical,
        NewYearsEve,
        Pirate,
        Ranger,
        Sanitary,
        Soccer,
        Space,
        Spring,
        StPatricksDay,
        Summer,
        Thanksgiving,
        Tropical,
        ValentinesDay,
        Victorian,
        Winter,
        Work
    }
    #endregion

    #region Editor
    [HideInInspector, Tooltip("The theme")]
    [SerializeField]
    private Themes theme = default(Themes);

    /// <summary>
    /// The event type
    /// </summary>
    [Tooltip("The theme")]
    [HideInInspector, SerializeField]
    private ThemeEventTypes themeEventType;

    [HideInInspector, Tooltip("The display name of the theme"), SerializeField]
    private string displayName;

    /// <summary>
    /// Override the rarity of the theme
    /// </summary>
    [Tooltip("Override the rarity of the theme"), HideInInspector, SerializeField]
    private bool overrideRarity;

    /// <summary>
    /// The rarity of the theme
    /// </summary>
    [HideInInspector, Tooltip("The rarity of the theme"), SerializeField]
    private ItemRaritySettings.RaritySettings raritySetting;

    [HideInInspector, SerializeField]
    private string itemObjectPreviewId;

    [HideInInspector, SerializeField]
    private bool isEnabled = true;

    [HideInInspector, SerializeField]
    private Color textColor = Color.white;

    [HideInInspector, SerializeField]
    private string boosterPackPresetId = string.Empty;

    [HideInInspector, SerializeField]
    private RENVEVIACalendarEvent themeCalendarEvent = new RENVEVIACalendarEvent();
    #endregion

    #region Properties
    /// <summary>
    /// Gets a value indicating whether this instance is enabled.
    /// </summary>
    public bool IsEnabled { get { return isEnabled; } }

    /// <summary>
    /// Gets the theme.
    /// </summary>
    public Themes Theme { get { return theme; } }

    /// <summary>
    /// Gets the type of the theme event.
    /// </summary>
    public ThemeEventTypes ThemeEventType { get { return themeEventType; } }

    /// <summary>
    /// Gets the display name.
    /// </summary>
    public string DisplayName { get { return displayName; } }

    /// <summary>
    /// Gets the rarity.
    /// </summary>
    public ItemRaritySettings.RaritySettings RaritySetting
    {
        // When overrideRarity is false, the stored raritySetting is ignored and the rarity follows
        // the event type.
        get { return overrideRarity ? raritySetting : DefaultRaritySetting; }
    }

    /// <summary>
    /// Gets the color of the text.
    /// </summary>
    public Color TextColor { get { return textColor; } }

    public string ItemObjectPreviewId { get { return itemObjectPreviewId; } }

    public string BoosterPackPresetId { get { return boosterPackPresetId; } }

    public RENVEVIACalendarEvent ThemeCalendarEvent { get { return themeCalendarEvent; } }


    #endregion

    #region Member: IsActive
    /// <summary>
    /// Determines whether this instance is active.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
    /// </returns>
    public bool IsActive(int addedDays = 0)
    {
        // A disabled event is never active. AlwaysAvailable events skip the calendar, so addedDays
        // has no effect on them.
        return isEnabled && (themeEventType.Equals(ThemeEventTypes.AlwaysAvailable) ||
            themeCalendarEvent.IsActive(addedDays));
    }

    public int TimeLeft
    {
        // Yields 0 whenever the event is not active, including when it is disabled. Enabled
        // AlwaysAvailable events still report the calendar's TimeLeft.
        get { return IsActive() ? themeCalendarEvent.TimeLeft : 0; }
    }

    public ItemRaritySettings.RaritySettings DefaultRaritySetting
    {
        get
        {
            // Timed events rate higher than permanent ones. The default branch is reached only for
            // values outside the two members, such as a cast integer.
            switch (themeEventType)
            {
                case ThemeEventTypes.AlwaysAvailable:
                    return ItemRaritySettings.RaritySettings.Rare;
                case ThemeEventTypes.SpecificDates:
                    return ItemRaritySettings.RaritySettings.VeryRare;
                default:
                    return ItemRaritySettings.RaritySettings.Common;
            }
        }
    }

    #endregion

    #region Member: UpdateGraphics
    /// <summary>
    /// Updates the graphics.
    /// </summary>
    public void UpdateGraphics(UILabel uiLabel = null)
    {
        // The parameter defaults to null. Text and colour are written only when Exists() holds for
        // the label.
        if (uiLabel.Exists())
        {
            uiLabel.text = displayName;
            uiLabel.color = textColor;
        }
    }
    #endregion
}
