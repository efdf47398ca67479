/*
 * Shows one of two content variants, Purchasable or NotPurchasable, chosen on each visual update
 * from the isPurchasable callback. Each state maps to a WorldMapPurchaseContentObject child of the
 * same name. UpdateAmount resizes both variants, so a switch needs no resizing. The position
 * offset and click gating follow the same callback, and the floater is enabled only in
 * collect-currency mode with no active power-up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldMapPurchaseFloaterObject : FloaterObject {
	public enum PurchaseStates{
		NotPurchasable,
		Purchasable
	}

	private WorldMapCameraHandler worldMapCameraHandler;
	/// <summary>
	/// Called on every visual update, offset read and click, so it must be set by Initialize.
	/// </summary>
	private Func<bool> isPurchasable;
	private WorldMapView.WorldMapFloaterTypes worldMapFloaterType;
	private WorldMapPurchaseFloaterObject.PurchaseStates purchaseState;
	/// <summary>
	/// Filled once by Initialize. Dictionary.Add throws on a key that is already there.
	/// </summary>
	private Dictionary<WorldMapPurchaseFloaterObject.PurchaseStates, WorldMapPurchaseContentObject> contentObjects = new Dictionary<WorldMapPurchaseFloaterObject.PurchaseStates, WorldMapPurchaseContentObject>();
	private Vector3 nonPurchasablePositionOffset;
	private Vector3 purchasablePositionOffset;

	protected override Vector3 currentPositionOffset{
		get{
			// The offset switches at once when purchasability changes, before UpdateVisuals swaps
			// the variant.
			return this.isPurchasable() ? this.purchasablePositionOffset : this.nonPurchasablePositionOffset;
		}
	}
	
	protected override float currentScaleFactor{
		get{
			return this.worldMapCameraHandler.CurrentZoomLevel.TargetFloaterScale(this.worldMapFloaterType, this.cameraHandler.CameraObject.WorldToScreenPoint(this.targetPosition));
		}
	}

	public override bool IsEnabled{
		get{
			return RatingsData.ActivePowerUp.IsNullOrEmpty() && WorldMapFloaterModeButton.WorldMapFloaterMode.Equals(WorldMapFloaterModeButton.WorldMapFloaterModes.CollectCurrencyMode);
		}
	}

	public override bool IsVisible{
		get{
			return this.worldMapCameraHandler.IsVisible(this.worldMapFloaterType) ? base.IsVisible : false;
		}
	}
	
	public void Initialize(Vector3 targetWorldPosition, CameraHandler cameraHandler, Camera uiCamera, Action onClick, Func<bool> isPurchasable, WorldMapView.WorldMapFloaterTypes worldMapFloaterType, Vector3 nonPurchasablePositionOffset = new Vector3(), Vector3 purchasablePositionOffset = new Vector3()){
		this.worldMapCameraHandler = cameraHandler as WorldMapCameraHandler;
		this.isPurchasable = isPurchasable;
		this.worldMapFloaterType = worldMapFloaterType;
		this.nonPurchasablePositionOffset = nonPurchasablePositionOffset;
		this.purchasablePositionOffset = purchasablePositionOffset;
		base.Initialize(targetWorldPosition, cameraHandler, uiCamera, onClick);
		foreach(WorldMapPurchaseFloaterObject.PurchaseStates state in System.Enum.GetValues(typeof(WorldMapPurchaseFloaterObject.PurchaseStates))){
			// Each child is found by the enum name, such as Purchasable, under contentObject.
			this.contentObjects.Add(state, this.contentObject.transform.FindChild(state.ToString()).GetComponent<WorldMapPurchaseContentObject>());
			this.contentObjects[state].Initialize();
		}
	}

	protected override void UpdateVisuals(bool forceUpdate = false){
		this.UpdateState(this.isPurchasable() ? WorldMapPurchaseFloaterObject.PurchaseStates.Purchasable : WorldMapPurchaseFloaterObject.PurchaseStates.NotPurchasable, forceUpdate);
	}

	public void UpdateAmount(double amount){
		foreach(KeyValuePair<WorldMapPurchaseFloaterObject.PurchaseStates, WorldMapPurchaseContentObject> objectEntry in this.contentObjects){
			objectEntry.Value.UpdateAmount(amount);
		}
	}

	public void UpdateState(WorldMapPurchaseFloaterObject.PurchaseStates purchaseState, bool forceUpdate = false){
		// Skips redundant SetActive calls unless forced. purchaseState starts as NotPurchasable,
		// the enum default, so a first NotPurchasable call changes nothing unless forceUpdate is
		// set.
		if(!this.purchaseState.Equals(purchaseState) || forceUpdate){
			this.purchaseState = purchaseState;
			foreach(KeyValuePair<WorldMapPurchaseFloaterObject.PurchaseStates, WorldMapPurchaseContentObject> objectEntry in this.contentObjects){
				objectEntry.Value.gameObject.SetActive(purchaseState.Equals(objectEntry.Key));
			}
		}
	}
	
	/// <summary>
	/// Clicks reach the base only while purchasable, so the NotPurchasable variant is inert.
	/// </summary>
	public override void HandleClick(){
		if(this.isPurchasable()){
			base.HandleClick();
		}
	}
}
