/*
 * Lays out a theme's unlock progress on one line: the name label, then the amount label, then the
 * completion icon, each placed at the previous one's x plus its width. The icon shows only when
 * currentAmount equals maxAmount.
 */
using UnityEngine;

public class ThemeStatistics : UIObject
{

    [Tooltip("UILabel which shows the theme name")]
    [SerializeField]
    private UILabel themeLabel;

    [Tooltip("UILabel which shows the theme amount")]
    [SerializeField]
    private UILabel themeAmountLabel;

    [Tooltip("GameObject which shows the complete icon")]
    [SerializeField]
    private Transform themeCompleted;

    public void UpdateStatistics(ThemeEvent.Themes theme, int currentAmount, int maxAmount)
    {
        var themeEvent = RENVEVIAManagerInstance<ThemeEventManager>.Instance.GetThemeEvent(theme);
        themeLabel.text = string.Format("{0} Items Unlocked:", themeEvent.DisplayName);
        themeLabel.AssumeNaturalSize();
        // Width is the printed text width plus a 21-unit gap, rounded up, so the amount label
        // placed next starts after that gap.
        themeLabel.width = Mathf.CeilToInt(themeLabel.printedSize.x + 21.0f);

        themeAmountLabel.transform.localPosition = new Vector3(themeLabel.transform.localPosition.x + themeLabel.width, themeAmountLabel.transform.localPosition.y, themeAmountLabel.transform.localPosition.z);
        themeAmountLabel.text = string.Format("{0}/{1}", currentAmount, maxAmount);
        themeAmountLabel.AssumeNaturalSize();
        // Same sizing, with a 32-unit gap before the completion icon.
        themeAmountLabel.width = Mathf.CeilToInt(themeAmountLabel.printedSize.x + 32.0f);

        themeCompleted.transform.localPosition = new Vector3(themeAmountLabel.transform.localPosition.x + themeAmountLabel.width, themeCompleted.transform.localPosition.y, themeCompleted.transform.localPosition.z);
        // Uses exact equality, so an amount above the maximum hides the icon.
        themeCompleted.gameObject.SetActive(currentAmount.Equals(maxAmount));
    }
}
