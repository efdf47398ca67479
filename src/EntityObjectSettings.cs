/*
 * Holds an asset's hidden serialized identifier and theme, and reports a match only when the asset
 * is enabled and its theme equals the requested one.
 */
using System.Linq;
using UnityEngine;

public class EntityObjectSettings : RENVEVIAScriptableObject
{
    [TooltipAttribute("Unique identifier of the object")]
    [HideInInspector, SerializeField]
    protected string id;
    [TooltipAttribute("Theme of the object")]
    [HideInInspector, SerializeField]
    protected ThemeEvent.Themes theme;

    // Lookup properties
    public string Id { get { return id; } }
    public ThemeEvent.Themes Theme { get { return theme; } }

    // Public methods
    public bool IsMatch(ThemeEvent.Themes theme) { return isEnabled && this.theme.Equals(theme); }
}
