/*
 * Shows one sidebar badge as either an item category or the active theme, and sends a tap on it to
 * the matching inventory view. UpdateAppearance or UpdateAppearanceToTheme must run before any
 * tap, because they set the category and theme flag that BadgeState and SelectCategory read.
 */
using UnityEngine;

using System;

public class ItemCategoryBadge : ItemBadge
{
    #region Variables
    [SerializeField]
    [Tooltip("UILabel used for the title")]
    private UILabel titleLabel;
    [Tooltip("UISprite used for the icon")]
    [SerializeField]
    private UISprite iconSprite;
    [SerializeField]
    [Tooltip("Exclamation mark object")]
    private GameObject exclamationMarkObject;

    /// <summary>
    /// Stays Unsorted until UpdateAppearance runs, and UpdateAppearanceToTheme leaves it as it was,
    /// so a theme badge keeps its last category.
    /// </summary>
    private ItemCategorySettings.ObjectCategories category = ItemCategorySettings.ObjectCategories.Unsorted;
    private bool isThemeBadge = false;
    #endregion
    #region Properties & References
    public override BadgeStates BadgeState
    {
        get
        {
            // A visible badge counts as active only if its category is in the unlocked set. This
            // holds for a theme badge too, which is judged by whatever category it held last.
            return gameObject.activeSelf && ItemObjectSettings.UnlockedCategories.Contains(category)
                ? BadgeStates.IsActive
                : BadgeStates.IsInactive;
        }
    }
    #endregion
    #region Formulas
    #endregion

    #region Updates
    public void UpdateAppearance(ItemCategorySettings.ObjectCategories category)
    {
        this.category = category;
        // Clearing the flag makes a later tap open the category view, even if this badge showed
        // the theme before.
        isThemeBadge = false;

        ItemCategorySettings itemCategorySettings = RENVEVIAManagerInstance<ItemManager>.Instance.GetCategorySettings(category);

        if (titleLabel.Exists())
        {
            titleLabel.text = itemCategorySettings.BadgeName;
            titleLabel.color = itemCategorySettings.TitleColor;
        }

        if (iconSprite.Exists())
        {
            iconSprite.spriteName = itemCategorySettings.ActiveIconId;
            iconSprite.MakePixelPerfect();
        }

        // Unlike the label and icon, the exclamation mark has no Exists check, so it has to be
        // assigned in the inspector.
        exclamationMarkObject.SetActive(ItemObjectSettings.NewCategory(category));
    }

    public void UpdateAppearanceToTheme()
    {
        isThemeBadge = true;

        if (titleLabel.Exists())
        {
            titleLabel.text = RENVEVIAManagerInstance<ThemeEventManager>.Instance.BadgeName;
            titleLabel.color = RENVEVIAManagerInstance<ThemeEventManager>.Instance.BadgeNameColor;
        }

        if (iconSprite.Exists())
        {
            iconSprite.spriteName = RENVEVIAManagerInstance<ThemeEventManager>.Instance.DefaultThemeIconId;
            iconSprite.MakePixelPerfect();
        }

        exclamationMarkObject.SetActive(false);
    }
    #endregion

    #region Inputs
    public void SelectCategory()
    {
        if (isThemeBadge)
        {
            // A theme badge switches the inventory tab to its themes mode. A category badge opens
            // that tab's object view for the stored category.
            RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(s => s.GetSidebarTab<InventoryTab>().InventoryMode = InventoryTab.InventoryModes.ThemesView);
        }
        else
        {
            RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(s => s.GetSidebarTab<InventoryTab>().SetObjectsView(category));
        }
    }
    #endregion
}
