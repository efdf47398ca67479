/*
 * Fills one category row: a "<plural name> Unlocked:" label, a current/max count placed right
 * after it, and a completion icon placed after that, which is shown only when the category is
 * complete.
 */
using UnityEngine;

public class CategoryStatistics : UIObject {
    [SerializeField]
    [TooltipAttribute("UILabel which shows the category name")]
    private UILabel categoryLabel;
    [TooltipAttribute("UILabel which shows the category amount")]
    [SerializeField]
    private UILabel categoryAmountLabel;
    [SerializeField]
    [TooltipAttribute("GameObject which shows the complete icon")]
    private Transform categoryCompleted;

    public void UpdateStatistics(ItemCategorySettings.ObjectCategories category, int currentAmount, int maxAmount) {
        ItemCategorySettings itemCategorySettings = RENVEVIAManagerInstance<ItemManager>.Instance.GetCategorySettings(category);

        categoryLabel.text = string.Format("{0} Unlocked:", itemCategorySettings.DisplayNamePlural.Capitalize());
        categoryLabel.AssumeNaturalSize();

        // Pads the label width by 21 units so the count starts after a gap; a printed width of
        // 118.4 gives 140.
        categoryLabel.width = Mathf.CeilToInt(categoryLabel.printedSize.x + 21);
        
        categoryAmountLabel.transform.localPosition = new Vector3(categoryLabel.transform.localPosition.x + categoryLabel.width, categoryAmountLabel.transform.localPosition.y, categoryAmountLabel.transform.localPosition.z);
        categoryAmountLabel.text = string.Format("{0}/{1}", currentAmount, maxAmount);
        categoryAmountLabel.AssumeNaturalSize();

        // Pads the count the same way, with 32 units, to leave room before the completion icon.
        categoryAmountLabel.width = Mathf.CeilToInt(categoryAmountLabel.printedSize.x + 32);

        categoryCompleted.transform.localPosition = new Vector3(categoryAmountLabel.transform.localPosition.x + categoryAmountLabel.width, categoryCompleted.transform.localPosition.y, categoryCompleted.transform.localPosition.z);
        // This is an equality check, so a category at 0/0 also shows the icon.
        categoryCompleted.gameObject.SetActive(currentAmount.Equals(maxAmount));
    }
}
