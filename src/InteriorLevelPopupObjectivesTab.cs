/*
 * Objectives tab of the interior popup, showing the current quest's name, description, objectives
 * and rating. In world map view it builds the interior for the shared preview camera and turns
 * that camera and its preview transform on only while the tab is enabled. In interior view it
 * shows a built structure preview instead. UpdateInterior skips work when given the same interior
 * again. Clear destroys the previewed interior in world map view and resets the stored interior,
 * so the next opening rebuilds it.
 */
using UnityEngine;
using System;


public class InteriorLevelPopupObjectivesTab : InteriorLevelTab
{
	UILabel titleLabel;
	UILabel descriptionLabel;
	ObjectivesList objectivesList;
	AmountStatistics worldMapRatingStatistics;
	AmountStatistics interiorRatingStatistics;
	StructurePlotObjectPreview structurePlotObjectPreview;
	GameObject worldMapContent;
	GameObject interiorContent;

	public override void Initialize(Camera previewCamera)
	{
		base.Initialize(previewCamera);

		titleLabel = transform.FindChild("RightColumn/TitleLabel").GetComponent<UILabel>();
		descriptionLabel = transform.FindChild("RightColumn/DescriptionLabel").GetComponent<UILabel>();
		worldMapContent = transform.FindChild("RightColumn/WorldMapContent").gameObject;
		interiorContent = transform.FindChild("RightColumn/InteriorContent").gameObject;
		worldMapRatingStatistics = transform.FindChild("RightColumn/WorldMapContent/RatingBanner/RatingStatistics").GetComponent<AmountStatistics>();
		interiorRatingStatistics = transform.FindChild("RightColumn/InteriorContent/Rating/RatingBanner/RatingStatistics").GetComponent<AmountStatistics>();

		structurePlotObjectPreview = this.InstantiateUIObject<StructurePlotObjectPreview>(
			UnityEngine.Resources.Load<StructurePlotObjectPreview>("Prefabs/Objects/Popups/Objects/StructurePlotObjectPreview"),
			interiorContent.transform.FindChild("PreviewHolder"),
			"StructurePlotObjectPreview",
			delegate (StructurePlotObjectPreview i) {
				i.Initialize();
			},
			true
		);

		objectivesList = transform.FindChild("LeftColumn/ObjectivesList").GetComponent<ObjectivesList>();
		objectivesList.Initialize();
	}

	public override void Enable()
	{
		base.Enable();

		// The preview camera is only needed on the world map, since in interior view the real
		// interior is already on screen.
		if(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.WorldMapView))
		{
			previewCamera.gameObject.SetActive(true);
			RENVEVIAManagerInstance<WorldMapManager>.Instance.InteriorPreviewTransform.gameObject.SetActive(true);
		}
	}

	public override void Disable()
	{
		base.Disable();

		if(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.WorldMapView))
		{
			previewCamera.gameObject.SetActive(false);
			RENVEVIAManagerInstance<WorldMapManager>.Instance.InteriorPreviewTransform.gameObject.SetActive(false);
		}
	}

	public override void UpdateInterior(Interior interior)
	{
		// Repeated calls with the same interior are skipped; after Clear the stored interior is
		// null, so the next call rebuilds.
		if(interior.Equals(this.interior))
		{
			return;
		}

		base.UpdateInterior(interior);

		Quest quest = interior.CurrentQuest;

		// The interior is still stored even when there is no quest, but the labels and lists keep
		// their previous contents.
		if(quest.IsNullOrEmpty())
		{
			return;
		}

		titleLabel.text = quest.DisplayName;
		descriptionLabel.text = quest.Description;

		interior.UpdateCurrentQuest();
		objectivesList.UpdateObjectives(quest.Objectives);

		// Exactly one content group is shown for each of the two views, and both are hidden in any
		// other game state.
		worldMapContent.SetActive(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.WorldMapView));
		interiorContent.SetActive(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView));

		switch(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState)
		{
			case GameManager.GameStates.WorldMapView:
				// The interior is built asynchronously as a coroutine on this tab, and the camera
				// is set from the current quest's settings.
				StartCoroutine(interior.BuildAsync(this));
				interior.CurrentInteriorQuest.InteriorCameraSettings.SetCameraSettings(previewCamera);
				worldMapRatingStatistics.UpdateAmount(interior.CurrentQuest.RatingsData.CurrentRating, true);
			    break;
		    case GameManager.GameStates.InteriorView:
				structurePlotObjectPreview.UpdateObject(interior.StructurePlot.StructureObject, delegate (StructurePlotObject o) {
					o.Build(interior.StructurePlot.TopGameObject, interior.StructurePlot.BottomGameObject, false);
				});
				interiorRatingStatistics.UpdateAmount(interior.CurrentQuest.RatingsData.CurrentRating, true);
			    break;
		}
	}

	public void VisitLevel()
	{
		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorLevelPopup>(delegate (InteriorLevelPopup p) {
			p.VisitLevel();
		});
	}

	public override void Clear()
	{
		// Only the world map builds a preview interior, so only there is it destroyed.
		if(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.WorldMapView) && interior.Exists())
		{
			interior.Destroy(true);
		}

		base.Clear();
	}
}
