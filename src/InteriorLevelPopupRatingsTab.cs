using UnityEngine;

/// <summary>
/// Ratings tab of the interior level popup: the rating of the interior and its liked and disliked rating objectives
/// </summary>
public class InteriorLevelPopupRatingsTab : InteriorLevelTab
{
	#region Fields
	private RatingObjectivesList likeRatingObjectivesList;
	private RatingObjectivesList dislikeRatingObjectivesList;
	private AmountStatistics ratingStatistics;
	#endregion

	#region Methods
	/// <summary>
	/// Initialize this instance
	/// </summary>
	/// <param name="previewCamera">Preview camera of the popup</param>
	public override void Initialize(Camera previewCamera)
	{
		base.Initialize(previewCamera);

		ratingStatistics = transform.FindChild("RatingBanner/RatingStatistics").GetComponent<AmountStatistics>();

		likeRatingObjectivesList = transform.FindChild("LeftColumn/LikeRatingObjectivesList").GetComponent<RatingObjectivesList>();
		likeRatingObjectivesList.Initialize(RatingObjective.RatingStatuses.Like);

		dislikeRatingObjectivesList = transform.FindChild("RightColumn/DislikeRatingObjectivesList").GetComponent<RatingObjectivesList>();
		dislikeRatingObjectivesList.Initialize(RatingObjective.RatingStatuses.Dislike);
	}

	/// <summary>
	/// Shows the ratings of the interior's current quest
	/// </summary>
	/// <param name="interior">Interior</param>
	public override void UpdateInterior(Interior interior)
	{
		if(interior.Equals(this.interior))
		{
			return;
		}

		base.UpdateInterior(interior);

		Quest quest = interior.CurrentQuest;

		if(quest.IsNullOrEmpty())
		{
			return;
		}

		ratingStatistics.UpdateAmount(quest.RatingsData.CurrentRating, true);
		likeRatingObjectivesList.UpdateRatingObjectives(quest.RatingsData.LikedRatingObjectives);
		dislikeRatingObjectivesList.UpdateRatingObjectives(quest.RatingsData.DislikedRatingObjectives);
	}
	#endregion
}
