/*
 * Lays out an amount label, an optional unit label to its right and an icon, then can shift the
 * whole object so the content sits centred on its parent.
 */
using UnityEngine;

public class AmountStatistics : UIObject {
    [SerializeField]
    [TooltipAttribute("Amount Icon UISprite")]
    private UISprite amountIcon;
    [TooltipAttribute("Amount UILabel")]
    [SerializeField]
    protected UILabel amountLabel;
    [TooltipAttribute("Unit UILabel")]
    [SerializeField]
    protected UILabel unitLabel;
    [SerializeField]
    [TooltipAttribute("Unit UILabel offset")]
    protected float unitLabelOffset;

    [SerializeField]
    [TooltipAttribute("Center content")]
    private bool centerContent = true;

    public float LabelWidth { get { return amountLabel.printedSize.x; } }

    public void UpdateAmount(double amount, bool formatAmount = true) {
        amountLabel.text = formatAmount ? amount.FormatAmount() : amount.ToString();
        // Resizes the label to fit its new text, so the printedSize used below for the unit
        // position and the centring matches the new amount.
        amountLabel.AssumeNaturalSize();

        if(unitLabel.Exists()) {
            unitLabel.transform.localPosition = new Vector3(amountLabel.transform.localPosition.x + amountLabel.printedSize.x + unitLabelOffset, unitLabel.transform.localPosition.y, unitLabel.transform.localPosition.z);
            unitLabel.AssumeNaturalSize();
        }

        if(centerContent) {
            UILabel lastNaturalSizeLabel = unitLabel.Exists() ? unitLabel : amountLabel;
            // Takes the right edge of the last label minus half the icon width; e.g. a label at x
            // 40 printing 60 wide with a 30-wide icon gives 85, and the object moves to x -42.5.
            float totalWidth = lastNaturalSizeLabel.transform.localPosition.x + lastNaturalSizeLabel.printedSize.x - (amountIcon.width * 0.5f);
            
            transform.localPosition = new Vector3(totalWidth * -0.5f, transform.localPosition.y, transform.localPosition.z);
        }
    }
}
