/*
 * Shows a rating amount and is enabled only in ratings mode with no active power-up. Initialize
 * caches the statistics label and background. When a quest is given, it also pre-creates hidden
 * gift icons under rewardsGrid until maximumNumberOfRewards exist. Each visual update refreshes
 * the amount, fits the background to the label, gives the quest's three rewards to the icons and
 * asks the grid to reposition.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldMapRatingsFloaterObject : FloaterObject {
	[SerializeField] private float minWidth;
	[SerializeField] private float targetWidthCorrection;
	[SerializeField] private UIGrid rewardsGrid;
	/// <summary>
	/// UpdateInteriorData reads icons 0 to 2, so with a quest this must be at least 3.
	/// </summary>
	[SerializeField] int maximumNumberOfRewards = 3;
	private WorldMapCameraHandler worldMapCameraHandler;
	private WorldMapView.WorldMapFloaterTypes worldMapFloaterType;
	private AmountStatistics ratingStatistics;
	private UISprite backgroundSprite;
	private Func<int> ratingAmount;
	private Action onEnable;
	private Quest quest;
	private List<WorldMapRatingsFloaterObjectGift> rewardObjects = new List<WorldMapRatingsFloaterObjectGift>();
	
	protected override float currentScaleFactor{
		get{
			return this.worldMapCameraHandler.CurrentZoomLevel.TargetFloaterScale(this.worldMapFloaterType, this.cameraHandler.CameraObject.WorldToScreenPoint(this.targetPosition));
		}
	}

	public override bool IsEnabled{
		get{
			return RatingsData.ActivePowerUp.IsNullOrEmpty() && WorldMapFloaterModeButton.WorldMapFloaterMode.Equals(WorldMapFloaterModeButton.WorldMapFloaterModes.RatingsMode);
		}
	}
	
	public override bool IsVisible{
		get{
			return this.worldMapCameraHandler.IsVisible(this.worldMapFloaterType) ? base.IsVisible : false;
		}
	}
	
	public void Initialize(Vector3 targetWorldPosition, CameraHandler cameraHandler, Camera uiCamera, WorldMapView.WorldMapFloaterTypes worldMapFloaterType, Func<int> ratingAmount = null, Action onEnable = null, Quest quest = null, Vector3 positionOffset = new Vector3()){
		this.worldMapCameraHandler = cameraHandler as WorldMapCameraHandler;
		this.worldMapFloaterType = worldMapFloaterType;
		this.ratingAmount = ratingAmount;
		this.quest = quest;
		this.onEnable = onEnable;
		this.ratingStatistics = this.transform.FindChild("Content/RatingStatistics").GetComponent<AmountStatistics>();
		this.backgroundSprite = this.transform.FindChild("Content/BackgroundSprite").GetComponent<UISprite>();
		if(this.quest.Exists()){
			WorldMapRatingsFloaterObjectGift rewardObjectPrefab = Resources.Load<WorldMapRatingsFloaterObjectGift>("Prefabs/Objects/FloaterObjects/Objects/WorldMapRatingsFloaterObjectGift");
			// The loop tops up to the limit and never clears, so a repeat Initialize adds nothing
			// once the list is full.
			while(this.rewardObjects.Count < this.maximumNumberOfRewards){
				// The count still missing (3, then 2, then 1 by default) goes to FormatId for the
				// child name.
				WorldMapRatingsFloaterObjectGift rewardObject = this.InstantiateUIObject<WorldMapRatingsFloaterObjectGift>(rewardObjectPrefab, this.rewardsGrid.transform, (this.maximumNumberOfRewards - this.rewardObjects.Count).FormatId("RewardIcon", 3), (WorldMapRatingsFloaterObjectGift i) => {
					i.Initialize();
				}, true);
				this.rewardObjects.Add(rewardObject);
				rewardObject.gameObject.SetActive(false);
			}
		}
		base.Initialize(targetWorldPosition, cameraHandler, uiCamera, null, positionOffset: positionOffset);
	}
	
	public override void Enable(){
		base.Enable();
		if(this.onEnable.Exists()){
			this.onEnable();
		}
	}
	
	public void UpdateInteriorData(){
		// A missing ratingAmount shows 0.
		this.ratingStatistics.UpdateAmount(this.ratingAmount.Exists() ? this.ratingAmount() : 0, true);
		// Example: minWidth 40, label width 25.5 and correction 2 give CeilToInt(67.5) = 68.
		this.backgroundSprite.width = Mathf.CeilToInt(this.minWidth + this.ratingStatistics.LabelWidth + this.targetWidthCorrection);
		if(this.rewardObjects.IsFilled()){
			// The icons exist only when a quest was given, and they show its main, optional and
			// required-rating rewards in that order.
			this.rewardObjects[0].UpdateObject(this.quest.MainQuestReward);
			this.rewardObjects[1].UpdateObject(this.quest.OptionalQuestReward);
			this.rewardObjects[2].UpdateObject(this.quest.RatingsData.RequiredRatingReward);
		}
		// Asks the grid to lay out the reward icons again after they are updated.
		this.rewardsGrid.repositionNow = true;
	}

	protected override void UpdateVisuals(bool forceUpdate = false){
		// Every visual update rebuilds all the interior data, whatever forceUpdate is.
		this.UpdateInteriorData();
	}
}
