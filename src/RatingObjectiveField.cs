/*
 * One row in a rating objectives list. Initialize caches the hidden and active content and the two
 * labels. UpdateRatingObjective enables the row, shows the active content only for visible
 * objectives, and fills both labels even when they stay hidden.
 */
using UnityEngine;

public class RatingObjectiveField : UIObject
{

    [Tooltip("Base text icon")]
    [SerializeField]
    private string labelFormat;

    private GameObject hiddenContent;
    private GameObject activeContent;
    private UILabel ratingObjectiveLabel;
    private UILabel ratingScoreLabel;

    public override void Initialize()
    {
        base.Initialize();

        hiddenContent = transform.FindChild("HiddenContent").gameObject;
        activeContent = transform.FindChild("ActiveContent").gameObject;

        ratingObjectiveLabel = transform.FindChild("ActiveContent/RatingObjectiveLabel").GetComponent<UILabel>();
        ratingScoreLabel = transform.FindChild("ActiveContent/RatingScoreLabel").GetComponent<UILabel>();
    }

    public void UpdateRatingObjective(RatingObjective ratingObjective)
    {
        Enable();

        hiddenContent.SetActive(!ratingObjective.IsVisible);
        activeContent.SetActive(ratingObjective.IsVisible);

        ratingObjectiveLabel.text = ratingObjective.FormattedObjectiveString;
        // Positive bonus scores use the inspector-set labelFormat; zero or negative scores use a
        // plain "{0}" format instead.
        ratingScoreLabel.text = ratingObjective.TotalBonusScore.FormatAmount(ratingObjective.TotalBonusScore.IsPositive() ? labelFormat : "{0}"); ;

    }

}
