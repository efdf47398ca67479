/*
 * Lays out a time label followed by a button label, then centres the pair by moving the object
 * left by half their combined right edge.
 */
using UnityEngine;

public class DailyStatisticsButton : UIObject {
    [TooltipAttribute("UILabel which shows the time")]
    [SerializeField]
    private UILabel timeLabel;
    [TooltipAttribute("UILabel which shows the button text")]
    [SerializeField]
    private UILabel buttonLabel;

    public void UpdateStatistics(WorldMapDaySettings dailySettings) {
        timeLabel.text = dailySettings.TimeFormatted;
        timeLabel.AssumeNaturalSize();

        // Adds a 27-unit gap; e.g. a label at x 0 printing 80 wide, with a button label printing
        // 50 wide, puts the button at x 107 and the object at x -78.5.
        timeLabel.width = Mathf.CeilToInt(timeLabel.printedSize.x + 27);

        buttonLabel.transform.localPosition = new Vector3(timeLabel.transform.localPosition.x + timeLabel.width, buttonLabel.transform.localPosition.y, buttonLabel.transform.localPosition.z);
        
        float totalWidth = buttonLabel.transform.localPosition.x + buttonLabel.printedSize.x;
        transform.localPosition = new Vector3(totalWidth * -0.5f, transform.localPosition.y, transform.localPosition.z);
    }
}
