/*
 * Shows a collectable currency amount on the world map in a banner with a circular fill. In Timed
 * mode, UpdateData fills the circle from elapsed time against refreshLimit. When a period ends
 * during an active power-up, canCollect is armed and waits for a structure plot or region click to
 * collect. The ColorMode setter recolors the shared sprites through serialized
 * WorldMapCollectCurrencyFloaterObjectColorMode entries, which Initialize binds to the hierarchy
 * first. A linked WorldMapRegion's own floater mirrors each fill update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldMapCollectCurrencyFloaterObject : FloaterObject {
	/// <summary>
	/// The ColorMode setter looks up the first colorModes entry with the same value, so each value
	/// that is assigned needs an entry there.
	/// </summary>
	public enum ColorModes{
		DarkBlue,
		Pink
	}

	/// <summary>
	/// Automatic makes UpdateData return at once and leaves the fill alone. Timed drives the fill
	/// from elapsed time against refreshLimit.
	/// </summary>
	public enum RefreshModes{
		Automatic,
		Timed
	}

	/// <summary>
	/// Used twice: as padding in the banner width and as extra width on the click collider.
	/// </summary>
	[SerializeField] private float minWidth;
	[SerializeField] private float targetWidthCorrection;
	private WorldMapCameraHandler worldMapCameraHandler;
	private WorldMapView.WorldMapFloaterTypes worldMapFloaterType;
	private UILabel amountLabel;
	private UISprite backgroundSprite;
	private UISprite shadowSprite;
	private UISprite fillSprite;
	private BoxCollider boxCollider;
	private WorldMapCollectCurrencyFloaterObject.ColorModes colorMode;
	private WorldMapCollectCurrencyFloaterObject.RefreshModes refreshMode;
	/// <summary>
	/// Read on every Timed UpdateData as the period length in seconds. Null turns the timed refresh
	/// off.
	/// </summary>
	private Func<float> refreshLimit;
	/// <summary>
	/// The Time.time at which the current period began. It is reset by StartUpdateHandler, by a
	/// collection, and by a period that ends with no power-up active.
	/// </summary>
	private float lastRefreshTime;
	private Action onRefresh;
	private Action onCollect;
	private Action onRegionClick;
	private WorldMapRegion worldMapRegion;
	/// <summary>
	/// Armed when a timed period ends during a power-up. Cleared by Enable, by a ColorMode change,
	/// and by collecting.
	/// </summary>
	private bool canCollect;
	private ParticleSystem claimParticle;
	[HideInInspector, SerializeField] private WorldMapCollectCurrencyFloaterObjectColorModeDropDownList colorModes = new WorldMapCollectCurrencyFloaterObjectColorModeDropDownList();
	
	public WorldMapCollectCurrencyFloaterObject.ColorModes ColorMode{
		// A mode change also runs onRefresh, restarts the period and drops any pending collection.
		set{
			this.colorMode = value;
			this.colorModes.List.Find(c => c.ColorMode.Equals(this.colorMode)).SetColors();
			if(this.onRefresh.Exists()){this.onRefresh();}
			this.StartUpdateHandler();
			this.canCollect = false;
		}
	}

	protected override float currentScaleFactor{
		get{
			return this.worldMapCameraHandler.CurrentZoomLevel.TargetFloaterScale(this.worldMapFloaterType, this.cameraHandler.CameraObject.WorldToScreenPoint(this.targetPosition));
		}
	}

	/// <summary>
	/// Enabled during any active power-up; otherwise only in collect-currency mode. The purchase
	/// and ratings floaters use the opposite power-up test.
	/// </summary>
	public override bool IsEnabled{
		get{
			return RatingsData.ActivePowerUp.Exists() || WorldMapFloaterModeButton.WorldMapFloaterMode.Equals(WorldMapFloaterModeButton.WorldMapFloaterModes.CollectCurrencyMode);
		}
	}
	
	public override bool IsVisible{
		get{
			// Hidden whenever the camera handler hides this floater type, whatever the base
			// visibility says.
			return this.worldMapCameraHandler.IsVisible(this.worldMapFloaterType) ? base.IsVisible : false;
		}
	}
	
	public ParticleSystem ClaimParticle{
		get{
			// Created on first access. The instance takes this floater's layer and goes under
			// Content/GemCircle. Its rotation is set back to the prefab's rotation after
			// reparenting. It starts stopped and cleared, so it does not play on spawn.
			if(this.claimParticle.IsNullOrEmpty()){
				ParticleSystem claimParticlePrefab = Resources.Load<ParticleSystem>("Prefabs/Particles/HappyPartyParticle");
				this.claimParticle = GameObject.Instantiate<ParticleSystem>(claimParticlePrefab);
				RENVEVIATools.SetLayer(this.claimParticle.gameObject, this.gameObject.layer);
				this.claimParticle.transform.parent = this.transform.FindChild("Content/GemCircle");
				this.claimParticle.transform.ResetLocal();
				this.claimParticle.transform.eulerAngles = claimParticlePrefab.transform.eulerAngles;
				this.claimParticle.Stop();
				this.claimParticle.Clear();
			}
			return this.claimParticle;
		}
	}
	
	public void Initialize(Vector3 targetWorldPosition, CameraHandler cameraHandler, Camera uiCamera, Action onClick, WorldMapView.WorldMapFloaterTypes worldMapFloaterType, WorldMapCollectCurrencyFloaterObject.RefreshModes refreshMode, Func<float> refreshLimit = null, Action onRefresh = null, Action onCollect = null, Action onRegionClick = null, WorldMapRegion worldMapRegion = null, Vector3 positionOffset = new Vector3()){
		this.worldMapCameraHandler = cameraHandler as WorldMapCameraHandler;
		this.worldMapFloaterType = worldMapFloaterType;
		this.refreshMode = refreshMode;
		this.refreshLimit = refreshLimit;
		this.onRefresh = onRefresh;
		this.onCollect = onCollect;
		this.onRegionClick = onRegionClick;
		this.worldMapRegion = worldMapRegion;
		// Color modes bind their sprites here, so the ColorMode setter must not run before
		// Initialize.
		this.colorModes.List.HandleAction((WorldMapCollectCurrencyFloaterObjectColorMode c) => {c.Initialize(this.transform);});
		this.amountLabel = this.transform.FindChild("Content/AmountLabel").GetComponent<UILabel>();
		this.backgroundSprite = this.transform.FindChild("Content/Background/BackgroundSprite").GetComponent<UISprite>();
		this.shadowSprite = this.transform.FindChild("Content/Background/ShadowSprite").GetComponent<UISprite>();
		this.fillSprite = this.transform.FindChild("Content/GemCircle/FillSprite").GetComponent<UISprite>();
		this.boxCollider = this.transform.FindChild("Content").GetComponent<BoxCollider>();
		// The fill starts full until the first timed update sets it.
		this.fillSprite.fillAmount = 1;
		base.Initialize(targetWorldPosition, cameraHandler, uiCamera, onClick, positionOffset: positionOffset);
	}

	/// <summary>
	/// Re-enabling refreshes the contents through onRefresh and drops any pending collection.
	/// </summary>
	public override void Enable(){
		base.Enable();
		if(this.onRefresh.Exists()){
			this.onRefresh();
		}
		this.canCollect = false;
	}

	protected override void StartUpdateHandler(){
		// Starts a new refresh period at the current time.
		this.lastRefreshTime = Time.time;
	}

	protected override void UpdateData(){
		// With no limit callback, or in Automatic mode, the timer and fill stay untouched.
		if(this.refreshLimit.IsNullOrEmpty() || this.refreshMode.Equals(WorldMapCollectCurrencyFloaterObject.RefreshModes.Automatic)){return;}
		float limit = this.refreshLimit();
		float timePassed = Time.time - this.lastRefreshTime;
		// Example with a limit of 10: after 4 s the fill is 0.4. At 10 s or more, onRefresh fires
		// once. With a power-up, canCollect is set, so later frames skip this block until a
		// collection happens.
		if(timePassed >= limit){
			if(!this.canCollect){
				if(this.onRefresh.Exists()){
					this.onRefresh();
				}
				if(RatingsData.ActivePowerUp.Exists()){
					this.canCollect = true;
					this.UpdateFillPercentage(1);
				}
				else{
					// With no power-up nothing is held, so the next period starts at once and the
					// fill climbs from zero again.
					this.lastRefreshTime = Time.time;
				}
			}
		}
		else{
			this.UpdateFillPercentage(timePassed / limit);
		}
	}

	/// <summary>
	/// Banner width is ceil(minWidth + printed label width + targetWidthCorrection). For example,
	/// 20 + 37.4 + 3 gives 61. The content then moves left by half of (banner width minus half the
	/// fill width). The collider is widened by minWidth and centered on the negated shift.
	/// </summary>
	public void UpdateAmount(double amount){
		this.amountLabel.text = amount.FormatAmount();
		// printedSize is read after AssumeNaturalSize, so the width reflects the new text.
		this.amountLabel.AssumeNaturalSize();
		int backgroundWidth = (int)Mathf.Ceil(this.minWidth + this.amountLabel.printedSize.x + this.targetWidthCorrection);
		this.shadowSprite.width = backgroundWidth;
		this.backgroundSprite.width = backgroundWidth;
		this.contentObject.transform.localPosition = new Vector3((this.backgroundSprite.width - this.fillSprite.width * .5f) * -.5f, 0);
		this.boxCollider.size = new Vector3(this.backgroundSprite.width + this.minWidth, this.boxCollider.size.y, this.boxCollider.size.z);
		this.boxCollider.center = new Vector3(-this.contentObject.transform.localPosition.x, 0);
	}

	public void UpdateFillPercentage(float fillPercentage){
		this.fillSprite.fillAmount = fillPercentage.Max(1f);
		// The region floater gets the same fraction during a power-up; otherwise it gets a full
		// circle.
		if(this.worldMapRegion.Exists()){this.worldMapRegion.CollectCurrencyFloaterObject.UpdateFillPercentage(RatingsData.ActivePowerUp.Exists() ? fillPercentage : 1);}
	}

	public override void HandleClick(){
		// && binds tighter than ||, which gives two cases. A region floater needs a full fill. A
		// structure plot floater needs no active power-up or a pending collection.
		if(this.worldMapFloaterType.Equals(WorldMapView.WorldMapFloaterTypes.WorldMapRegionCollectCurrencyFloater) && this.fillSprite.fillAmount >= 1 || this.worldMapFloaterType.Equals(WorldMapView.WorldMapFloaterTypes.WorldMapStructurePlotCollectCurrencyFloater) && (RatingsData.ActivePowerUp.IsNullOrEmpty() || this.canCollect)){
			base.HandleClick();
			// During a power-up, a structure plot click uses up the pending collection, fires
			// onCollect and restarts the period.
			if(this.worldMapFloaterType.Equals(WorldMapView.WorldMapFloaterTypes.WorldMapStructurePlotCollectCurrencyFloater) && RatingsData.ActivePowerUp.Exists()){
				this.canCollect = false;
				if(this.onCollect.Exists()){
					this.onCollect();
				}
				this.lastRefreshTime = Time.time;
			}
			if(RatingsData.ActivePowerUp.Exists()){
				// The claim burst is cleared before it plays, so repeated clicks restart it.
				this.ClaimParticle.Clear(true);
				this.ClaimParticle.Play(true);
			}
		}
	}

	/// <summary>
	/// Uses the same gate as a structure plot click but runs onRegionClick instead of the base
	/// click. During a power-up it also collects and restarts the period, with no particle.
	/// </summary>
	public void HandleRegionClick(){
		if(RatingsData.ActivePowerUp.IsNullOrEmpty() || this.canCollect){
			if(this.onRegionClick.Exists()){
				this.onRegionClick();
			}
			if(RatingsData.ActivePowerUp.Exists()){
				this.canCollect = false;
				if(this.onCollect.Exists()){
					this.onCollect();
				}
				this.lastRefreshTime = Time.time;
			}
		}
	}
}

[Serializable]
public class WorldMapCollectCurrencyFloaterObjectColorMode : RENVEVIAClass{
	[HideInInspector, SerializeField] private WorldMapCollectCurrencyFloaterObject.ColorModes colorMode;
	[SerializeField, HideInInspector] private Color circleBackgroundColor;
	[HideInInspector, SerializeField] private Color circleShadowColor;
	[SerializeField, HideInInspector] private Color circleFillColor;
	[SerializeField, HideInInspector] private Color gemBackgroundColor;
	[SerializeField, HideInInspector] private Color bannerBackgroundColor;
	[SerializeField, HideInInspector] private Color bannerShadowColor;
	[SerializeField, HideInInspector] private Color bannerLabelColor;
	[NonSerialized] private UISprite circleBackgroundSprite;
	[NonSerialized] private UISprite circleShadowSprite;
	[NonSerialized] private UISprite circleFillSprite;
	[NonSerialized] private UISprite gemBackgroundSprite;
	[NonSerialized] private UISprite bannerBackgroundSprite;
	[NonSerialized] private UISprite bannerShadowSprite;
	[NonSerialized] private UILabel bannerLabel;

	public WorldMapCollectCurrencyFloaterObject.ColorModes ColorMode{
		get{
			return this.colorMode;
		}
	}

	public void Initialize(Transform transform){
		// Several of these paths match the floater's own lookups (fill, banner sprites, label), so
		// the colors land on the same components it resizes.
		this.circleBackgroundSprite = transform.FindChild("Content/GemCircle/Background/BackgroundSprite").GetComponent<UISprite>();
		this.circleShadowSprite = transform.FindChild("Content/GemCircle/Background/ShadowSprite").GetComponent<UISprite>();
		this.circleFillSprite = transform.FindChild("Content/GemCircle/FillSprite").GetComponent<UISprite>();
		this.gemBackgroundSprite = transform.FindChild("Content/GemCircle/CircleCenter/BackgroundSprite").GetComponent<UISprite>();
		this.bannerBackgroundSprite = transform.FindChild("Content/Background/BackgroundSprite").GetComponent<UISprite>();
		this.bannerShadowSprite = transform.FindChild("Content/Background/ShadowSprite").GetComponent<UISprite>();
		this.bannerLabel = transform.FindChild("Content/AmountLabel").GetComponent<UILabel>();
	}

	public void SetColors(){
		this.circleBackgroundSprite.color = this.circleBackgroundColor;
		this.circleShadowSprite.color = this.circleShadowColor;
		this.circleFillSprite.color = this.circleFillColor;
		this.gemBackgroundSprite.color = this.gemBackgroundColor;
		this.bannerBackgroundSprite.color = this.bannerBackgroundColor;
		this.bannerShadowSprite.color = this.bannerShadowColor;
		this.bannerLabel.color = this.bannerLabelColor;
	}
}
