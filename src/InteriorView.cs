/*
 * Drives the interior editing screen: Update watches for a touch that begins outside the UI and
 * runs HandleTouchInput as a coroutine, which turns the gesture into a pinch zoom, a camera pan, a
 * quick tap that selects a tile, or a long press that hands an object to the move tool. The
 * selected tile and layer live in activeInteriorTile and activeInteriorTileLayer, and UpdateUI
 * shows or hides the move tool and layer select object from them. Create, confirm, store and
 * remove commands act on that tile and layer, with UpdateMaterial and ResetMaterial handling
 * objects that are applied as surface materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InteriorView : GameView
{
	[Tooltip("Available time to select a tile")]
	[SerializeField]
	private float selectTileTimeLimit = 0.35f;
	[SerializeField]
	[Tooltip("Distance moved before camera movement is handled")]
	private float distanceMovedLimit = 5f;
	private RENVEVIATouchHandler touchHandler = new RENVEVIATouchHandler();
	/// <summary>
	/// Non-null while HandleTouchInput runs; Update will not start a second gesture until it is
	/// cleared again.
	/// </summary>
	private Coroutine handlingTouch;
	private InteriorTile activeInteriorTile;
	private InteriorTile.Layers activeInteriorTileLayer = InteriorTile.Layers.TileObject;
	/// <summary>
	/// Filled from the active tile by UpdateActiveLayers and stepped through by the layer up and
	/// down methods.
	/// </summary>
	private List<InteriorTile.Layers> availableInteriorTileLayers;
	private MoveToolObject moveToolObject;
	private InteriorTileLayerSelectObject layerSelectObject;
	private GameObject worldMapModeContent;
	private GameObject objectivesButton;
	private GameObject objectivesButtonExclamationMark;
	private UILabel ratingsButtonLabel;

	public InteriorTile ActiveInteriorTile
	{
		get
		{
			return this.activeInteriorTile;
		}
	}

	public InteriorTile.Layers ActiveInteriorTileLayer
	{
		get
		{
			return this.activeInteriorTileLayer;
		}
		set
		{
			this.activeInteriorTileLayer = value;
		}
	}

	public List<InteriorTile.Layers> AvailableInteriorTileLayers
	{
		get
		{
			return this.availableInteriorTileLayers;
		}
	}

	public InteriorView()
	{
	}

	/// <summary>
	/// Stops any running gesture first so it cannot act on a cleared view; the base ClearView is
	/// started as its own coroutine and not waited for.
	/// </summary>
	public override System.Collections.IEnumerator ClearView()
	{
		if (this.handlingTouch.Exists())
		{
			this.StopCoroutine(this.handlingTouch);
		}
		this.handlingTouch = null;
		this.StartCoroutine(base.ClearView());
		yield break;
	}

	/// <summary>
	/// Used for objects applied as a material: a ray from the object's position picks the material,
	/// previewOnly false applies it for good, and the item is then taken off the tile. Since -1 is
	/// passed as the current index, any material hit differs from it, so UpdateMaterial always
	/// applies.
	/// </summary>
	public void ConfirmCurrentObject()
	{
		if (!this.activeInteriorTile.Exists())
		{
			return;
		}
		ItemObject itemObject = this.activeInteriorTile.GetItemObject(this.activeInteriorTileLayer);
		if (itemObject.IsNullOrEmpty() || !itemObject.IsDeployable || !this.IsValidPlacableObject(itemObject))
		{
			return;
		}
		this.UpdateMaterial(itemObject, -1, false);
		this.activeInteriorTile.RemoveTileObject(this.activeInteriorTileLayer);
		this.UpdateUI(true);
	}

	/// <summary>
	/// Spawns a copy of resourceObject either on targetTile or at the world point under the mouse,
	/// picks the active layer from its surface layer type, and, when startMoving is set, hands it
	/// to the move tool at the mouse position.
	/// </summary>
	public void CreateItemObject(ItemObject resourceObject, InteriorTile targetTile = null, bool startMoving = false)
	{
		RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.DeselectActiveTile();
		Vector3 pointFromRay = (!targetTile.Exists() ? RENVEVIATools.GetPointFromRay(Input.mousePosition, int.MinValue) : targetTile.Position);
		ItemObject itemObject = resourceObject.InstantiateObject(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.ObjectHolder, pointFromRay, 180f, 1f, "[NewObject]", false);
		itemObject.Initialize(resourceObject.ItemObjectSettings);
		itemObject.Initialize(EntityObject.States.IsStorable, EntityObject.Directions.Up, null, true);
		itemObject.name = string.Format("[{0}Object] {1}", itemObject.ItemObjectSettings.SurfaceLayerType, resourceObject.name);
		// Any other surface layer type leaves the active layer as it was.
		switch (itemObject.ItemObjectSettings.SurfaceLayerType)
		{
			case ItemObjectSettings.SurfaceLayerTypes.Ground:
			{
				this.activeInteriorTileLayer = InteriorTile.Layers.GroundObject;
				break;
			}
			case ItemObjectSettings.SurfaceLayerTypes.Tile:
			{
				this.activeInteriorTileLayer = InteriorTile.Layers.TileObject;
				break;
			}
			case ItemObjectSettings.SurfaceLayerTypes.Wall:
			{
				this.activeInteriorTileLayer = InteriorTile.Layers.WallObject;
				break;
			}
			case ItemObjectSettings.SurfaceLayerTypes.Ceiling:
			{
				this.activeInteriorTileLayer = InteriorTile.Layers.CeilingObject;
				break;
			}
			default:
			{
				break;
			}
		}
		if (targetTile.Exists())
		{
			targetTile.SetItemObject(itemObject, this.activeInteriorTileLayer, true);
			targetTile.UpdatePositions();
			this.SelectTile(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.SelectTile(targetTile.Row, targetTile.Column, true), true);
			// The layer is read back from the tile rather than kept from the switch above, so the
			// selection matches where SetItemObject actually put the object.
			this.UpdateInteriorTileLayer(targetTile.GetItemObjectLayer(itemObject), false);
			if (itemObject.IsDeployable)
			{
				// Deployable objects only show a preview here; the returned index is given to the
				// move tool so it can later reset that material when the object moves.
				int materialIndex = this.UpdateMaterial(itemObject, -1, true);
				if (startMoving)
				{
					this.moveToolObject.CurrentMaterialIndex = materialIndex;
				}
			}
			else if (this.activeInteriorTileLayer.Equals(InteriorTile.Layers.WallObject) || this.activeInteriorTileLayer.Equals(InteriorTile.Layers.PlacableWallObject))
			{
				// activeInteriorTile was just set by SelectTile above, so these are the target
				// tile's neighbouring walls.
				List<EntityObject.Directions> neighbourWallDirections = this.activeInteriorTile.NeighbourWallDirections;
				if (!neighbourWallDirections.Contains(itemObject.Direction))
				{
					// With one neighbouring wall the object faces it; otherwise the first wall
					// whose direction, taken as an angle, lies within 90 degrees of the current
					// direction is used.
					if (neighbourWallDirections.Count.IsSingular())
					{
						itemObject.Direction = neighbourWallDirections.First();
					}
					else
					{
						itemObject.Direction = neighbourWallDirections.Find((EntityObject.Directions d) => {
							return Mathf.Abs(Mathf.DeltaAngle((float)itemObject.Direction, (float)d)) <= 90f;
						});
					}
				}
			}
		}
		if (startMoving)
		{
			if (targetTile.Exists())
			{
				// The object is snapped to the point under the mouse, and that point replaces the
				// tile position for the tile indicator below.
				Vector3 pointUnderMouse = RENVEVIATools.GetPointFromRay(Input.mousePosition, int.MinValue);
				itemObject.transform.position = pointUnderMouse;
				pointFromRay = pointUnderMouse;
			}
			else
			{
				// Without a target tile nothing stays selected while the object is being moved.
				RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.DeselectActiveTile();
				this.activeInteriorTile = null;
			}
			if (!this.moveToolObject.gameObject.activeSelf)
			{
				this.moveToolObject.Enable();
			}
			this.moveToolObject.UpdateAppearance(itemObject);
			// Row is the rounded z coordinate and column the rounded x coordinate, the same
			// mapping the touch handlers use for SelectTile.
			RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.UpdateTileIndicator(Mathf.RoundToInt(pointFromRay.z), Mathf.RoundToInt(pointFromRay.x), itemObject, this.activeInteriorTileLayer);
			this.moveToolObject.MoveObject(itemObject);
		}
		itemObject.HandleRatingsData();
		itemObject.ItemObjectSettings.PlaceObject(itemObject);
	}

	public override void Disable()
	{
		base.Disable();
		this.touchHandler.Unsubscribe();
		RENVEVIAManagerInstance<WorldMapManager>.Instance.InteriorTransform.gameObject.SetActive(false);
	}

	public override void Enable()
	{
		// The touch handler is subscribed before the base view is enabled, and Disable
		// unsubscribes it after the base is disabled.
		this.touchHandler.Subscribe();
		base.Enable();
		this.UpdateUI(true);
		RENVEVIAManagerInstance<WorldMapManager>.Instance.InteriorTransform.gameObject.SetActive(true);
		// Resets the camera's base point to the origin each time the view opens.
		RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.RegisterBasePoint(new Vector3());
		// The world map buttons are shown only in the regions world map mode.
		this.worldMapModeContent.SetActive(BuildProfile.Instance.CastawayHomeSettings.WorldMapMode.Equals(CastawayHomeSettings.WorldMapModes.WorldMapRegionsMode));
	}

	/// <summary>
	/// Selects the first tile holding an object in scan order; when none has one, it selects the
	/// first accessible tile found.
	/// </summary>
	public void EnterEditMode()
	{
		InteriorTile[,] tiles = RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.Tiles;
		InteriorTile interiorTile = null;
		for (int i = tiles.GetLowerBound(0); i <= tiles.GetUpperBound(0); i++)
		{
			for (int j = tiles.GetLowerBound(1); j <= tiles.GetUpperBound(1); j++)
			{
				if (tiles[i, j].HasObject)
				{
					// The row passed to SelectTile is mirrored as GetUpperBound(0) - i, while the
					// column is used as is.
					this.SelectTile(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.SelectTile(tiles.GetUpperBound(0) - i, j, true), true);
					return;
				}
				if (tiles[i, j].IsAccessible && interiorTile.IsNullOrEmpty())
				{
					interiorTile = tiles[i, j];
				}
			}
		}
		this.SelectTile(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.SelectTile(interiorTile.Row, interiorTile.Column, true), true);
	}

	public void ExitEditMode()
	{
		RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.DeselectActiveTile();
		this.activeInteriorTile = null;
		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>((SidebarMenu m) => {
			m.SetSidebarTab(SidebarMenu.SidebarTabs.LevelSelectTab, true);
			return;
		});
	}

	/// <summary>
	/// Child lookups by path must come before base.Initialize; the move tool shares this view's
	/// touch handler.
	/// </summary>
	public override void Initialize()
	{
		this.worldMapModeContent = base.transform.FindChild("EditMode/WorldMapModeContent").gameObject;
		this.objectivesButton = base.transform.FindChild("EditMode/WorldMapModeContent/ObjectivesButton").gameObject;
		this.objectivesButtonExclamationMark = base.transform.FindChild("EditMode/WorldMapModeContent/ObjectivesButton/ExclamationMark").gameObject;
		this.ratingsButtonLabel = base.transform.FindChild("EditMode/WorldMapModeContent/RatingsButton/RatingLabel").GetComponent<UILabel>();
		this.moveToolObject = base.transform.FindChild("EditMode/MoveTool").GetComponent<MoveToolObject>();
		this.moveToolObject.Initialize(this, this.touchHandler);
		this.layerSelectObject = base.transform.FindChild("EditMode/LayerSelect").GetComponent<InteriorTileLayerSelectObject>();
		this.layerSelectObject.Initialize(this);
		base.Initialize();
	}

	/// <summary>
	/// FindLast returns the highest available layer below the current one, and the step up below
	/// returns the lowest one above it. For available layers A &lt; B &lt; C with B active, down
	/// picks A and up picks C. When nothing matches, List.Find and FindLast return the enum's
	/// default value, which is why the layer select object ignores presses on inactive buttons.
	/// </summary>
	public void InteriorTileLayerDown()
	{
		this.UpdateInteriorTileLayer(this.availableInteriorTileLayers.FindLast((InteriorTile.Layers l) => {
			return l < this.activeInteriorTileLayer;
		}), true);
	}

	public void InteriorTileLayerUp()
	{
		this.UpdateInteriorTileLayer(this.availableInteriorTileLayers.Find((InteriorTile.Layers l) => {
			return l > this.activeInteriorTileLayer;
		}), true);
	}

	/// <summary>
	/// Runs one frame per iteration until the touch ends, stops, or turns into a long press that
	/// picks up an object.
	/// </summary>
	private System.Collections.IEnumerator HandleTouchInput()
	{
		if (!RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView) || !this.OnTouchStart())
		{
			yield break;
		}
		float timeElapsed = 0f;
		bool handlingInput = true;
		bool hasScaled = false;
		// A zero vector marks "no anchor yet"; the next pass takes the current touch position as
		// the anchor.
		Vector2 touchPosition = new Vector2();
		bool handleCameraMovement = false;
		while (handlingInput)
		{
			this.touchHandler.Update();
			if (touchPosition.Equals(new Vector2()))
			{
				touchPosition = this.touchHandler.Position;
			}
			// Releases are reported with the elapsed time and movement flag so OnTouchReleased can
			// tell a quick tap from a drag or a long hold.
			if (this.touchHandler.TouchEnded)
			{
				this.OnTouchReleased(timeElapsed, handleCameraMovement, this.touchHandler.Position);
				handlingInput = false;
			}
			else if (this.touchHandler.IsTouching)
			{
				float scale = this.touchHandler.Scale;
				// A pinch zooms the camera and also sets handleCameraMovement, so for the rest of
				// this gesture the touch can no longer select a tile.
				if (!scale.IsNeutral())
				{
					hasScaled = true;
					handleCameraMovement = true;
					RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.HandleZooming(scale * RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.PinchZoomFactor, false);
					touchPosition = this.touchHandler.Position;
				}
				else if (!this.touchHandler.Scaling)
				{
					if (hasScaled)
					{
						// After a pinch the anchor is cleared and the camera base point reset, so
						// the next frame starts a fresh pan instead of jumping.
						touchPosition = new Vector2();
						RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.RegisterBasePoint(new Vector3());
						hasScaled = false;
					}
					else
					{
						// The gesture becomes a camera move once the touch drifts
						// distanceMovedLimit on either axis, for example a delta of (3, 6) with
						// the limit of 5.
						if (!handleCameraMovement)
						{
							Vector2 touchDelta = this.touchHandler.Position - touchPosition;
							if (Mathf.Abs(touchDelta.x) >= this.distanceMovedLimit || Mathf.Abs(touchDelta.y) >= this.distanceMovedLimit)
							{
								handleCameraMovement = true;
							}
						}
						// Long press: held past selectTileTimeLimit without moving. If the ray
						// hits an object, its tile and layer are selected and the move tool takes
						// over the touch, so this coroutine ends here.
						if (!handleCameraMovement && timeElapsed > this.selectTileTimeLimit)
						{
							GameObject hitObject = RENVEVIATools.GetObjectFromRay(touchPosition, 1073741824);
							if (hitObject.Exists())
							{
								this.SelectTile(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.SelectTile(Mathf.RoundToInt(hitObject.transform.position.z), Mathf.RoundToInt(hitObject.transform.position.x), true), false);
								this.UpdateInteriorTileLayer(this.activeInteriorTile.GetItemObjectLayer(hitObject.GetComponent<ItemCollisionObject>().ItemObject), false);
								this.moveToolObject.StartMovingObject();
								this.handlingTouch = null;
								yield break;
							}
						}
						// Passes touchPosition by ref so OnTouchPressed can advance the anchor
						// after each pan.
						this.OnTouchPressed(timeElapsed, handleCameraMovement, this.touchHandler.Position, ref touchPosition);
					}
				}
				yield return null;
				// Time is added after the yield, so the first pass sees zero elapsed time.
				timeElapsed += Time.deltaTime;
			}
			else
			{
				// Neither ended nor touching: the loop stops without any release handling.
				handlingInput = false;
			}
		}
		this.handlingTouch = null;
	}

	public bool IsValidPlacableObject(ItemObject itemObject)
	{
		return RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.IsValidPlacableObject(itemObject.ItemObjectSettings, false);
	}

	public override System.Collections.IEnumerator Load()
	{
		RENVEVIAManagerInstance<UIManager>.Instance.Set<InteriorView>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable, UIManager.TransitionTypes.None);
		RENVEVIAManagerInstance<TutorialManager>.Instance.ShowTip("FIRST_TIME_INTERIOR_VIEW", false);
		yield break;
	}

	/// <summary>
	/// Pans only once the touch has become a camera move or is held past the tap limit. The camera
	/// moves by the difference between the world points under the previous and current touch
	/// positions, and the anchor is then moved to the current position.
	/// </summary>
	private void OnTouchPressed(float timeElapsed, bool handleCameraMovement, Vector2 touchPosition, ref Vector2 previousTouchPosition)
	{
		if (!handleCameraMovement && timeElapsed <= this.selectTileTimeLimit)
		{
			return;
		}
		if (touchPosition.Equals(previousTouchPosition))
		{
			return;
		}
		Vector3 movement = RENVEVIATools.GetPointFromRay(touchPosition, int.MinValue) - RENVEVIATools.GetPointFromRay(previousTouchPosition, int.MinValue);
		RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.HandleMovement(movement);
		previousTouchPosition = touchPosition;
	}

	/// <summary>
	/// Only a quick tap that never moved selects anything. The tile comes from the hit object's
	/// position, or, when nothing is hit or the hit is at the origin, from the world point under
	/// the touch. Objects are refreshed in SelectTile only when nothing was hit; otherwise
	/// UpdateInteriorTileLayer refreshes them after switching to the hit object's layer.
	/// </summary>
	private void OnTouchReleased(float timeElapsed, bool handleCameraMovement, Vector3 touchPosition)
	{
		if (handleCameraMovement || timeElapsed > this.selectTileTimeLimit)
		{
			return;
		}
		GameObject hitObject = RENVEVIATools.GetObjectFromRay(touchPosition, 1073741824);
		Vector3 targetPosition = (hitObject.Exists() ? hitObject.transform.position : Vector3.zero);
		if (targetPosition.Equals(Vector3.zero))
		{
			targetPosition = RENVEVIATools.GetPointFromRay(touchPosition, int.MinValue);
		}
		this.SelectTile(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.SelectTile(Mathf.RoundToInt(targetPosition.z), Mathf.RoundToInt(targetPosition.x), true), hitObject.IsNullOrEmpty());
		if (hitObject.Exists())
		{
			this.UpdateInteriorTileLayer(this.activeInteriorTile.GetItemObjectLayer(hitObject.GetComponent<ItemCollisionObject>().ItemObject), false);
		}
	}

	private bool OnTouchStart()
	{
		return true;
	}

	/// <summary>
	/// Removal also reports one Remove objective for the item's settings before the UI is
	/// refreshed.
	/// </summary>
	public void RemoveCurrentObject()
	{
		if (!this.activeInteriorTile.Exists())
		{
			return;
		}
		ItemObject itemObject = this.activeInteriorTile.GetItemObject(this.activeInteriorTileLayer);
		if (itemObject.IsNullOrEmpty())
		{
			return;
		}
		this.activeInteriorTile.RemoveTileObject(this.activeInteriorTileLayer);
		RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.UpdateObjectives(Objective.ObjectiveTypes.Remove, Objective.ObjectiveUpdateTypes.Add, itemObject.ItemObjectSettings, 1, null);
		this.UpdateUI(true);
	}

	/// <summary>
	/// A negative index means the material is found by a ray from the object's screen position; if
	/// that ray also finds none, nothing is reset.
	/// </summary>
	public void ResetMaterial(ItemObject itemObject, int materialIndex = -1)
	{
		if (materialIndex.IsNegative())
		{
			materialIndex = RENVEVIATools.GetMaterialIndexFromRay(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.CameraObject.WorldToScreenPoint(itemObject.transform.position), 536870912, materialIndex);
			if (materialIndex.IsNegative())
			{
				return;
			}
		}
		switch (itemObject.ItemObjectSettings.SurfaceObjectType)
		{
			case ItemObjectSettings.SurfaceObjectTypes.TerrainSurfaceMaterial:
			{
				RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.LevelTemplate.TerrainMaterialObjects[materialIndex].ResetMaterial();
				return;
			}
			// Wall materials always use the first wall material object, and only when the level
			// template reports a positive number of wallpapers.
			case ItemObjectSettings.SurfaceObjectTypes.WallSurfaceMaterial:
			{
				if (RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.LevelTemplate.NumberOfWallpapers.IsPositive())
				{
					RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.LevelTemplate.WallMaterialObjects[0].ResetMaterial();
					return;
				}
				break;
			}
			default:
			{
				return;
			}
		}
	}

	/// <summary>
	/// The only setter for the active tile besides CreateItemObject and ExitEditMode; it also
	/// refreshes the tools, skipping appearance updates when updateObjects is false.
	/// </summary>
	public void SelectTile(InteriorTile activeInteriorTile, bool updateObjects = true)
	{
		this.activeInteriorTile = activeInteriorTile;
		this.UpdateUI(updateObjects);
	}

	public void ShowObjectives()
	{
		RENVEVIAManagerInstance<UIManager>.Instance.Set<InteriorLevelPopup>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable, UIManager.TransitionTypes.None);
		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorLevelPopup>((InteriorLevelPopup p) => {
			p.UpdateInterior(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior, InteriorLevelPopup.InteriorLevelPopupTypes.ObjectivesTab);
			return;
		});
	}

	public void ShowRatings()
	{
		RENVEVIAManagerInstance<UIManager>.Instance.Set<InteriorLevelPopup>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable, UIManager.TransitionTypes.None);
		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<InteriorLevelPopup>((InteriorLevelPopup p) => {
			p.UpdateInterior(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior, InteriorLevelPopup.InteriorLevelPopupTypes.RatingsTab);
			return;
		});
	}

	public void StoreCurrentObject()
	{
		if (!this.activeInteriorTile.Exists())
		{
			return;
		}
		ItemObject itemObject = this.activeInteriorTile.GetItemObject(this.activeInteriorTileLayer);
		if (itemObject.IsNullOrEmpty())
		{
			return;
		}
		// Deployable objects have their surface material reset before the item goes to storage.
		if (itemObject.IsDeployable)
		{
			this.ResetMaterial(itemObject, -1);
		}
		this.activeInteriorTile.StoreTileObject(this.activeInteriorTileLayer);
		this.UpdateUI(true);
	}

	public override void Show()
	{
		base.Show();
		this.UpdateWorldMapModeButtons();
	}

	/// <summary>
	/// Picks a layer that the active tile offers: the current one if it is still available,
	/// otherwise TileObject if available, otherwise the first entry. A tile with no layers falls
	/// back to TileObject.
	/// </summary>
	public void UpdateActiveLayers()
	{
		if (this.activeInteriorTile.IsNullOrEmpty())
		{
			return;
		}
		this.availableInteriorTileLayers = this.activeInteriorTile.AvailableLayers;
		if (this.availableInteriorTileLayers.IsNullOrEmpty())
		{
			this.activeInteriorTileLayer = InteriorTile.Layers.TileObject;
			return;
		}
		if (this.availableInteriorTileLayers.Contains(this.activeInteriorTileLayer))
		{
			return;
		}
		if (this.availableInteriorTileLayers.Contains(InteriorTile.Layers.TileObject))
		{
			this.activeInteriorTileLayer = InteriorTile.Layers.TileObject;
			return;
		}
		this.activeInteriorTileLayer = this.availableInteriorTileLayers.First();
	}

	/// <summary>
	/// Returns the material index now showing the object. If the ray misses or hits the current
	/// index, nothing changes and the current index is returned. For example, a current index of 2
	/// and a ray index of 4 resets material 2, applies the object to 4 and returns 4.
	/// </summary>
	public int UpdateMaterial(ItemObject itemObject, int currentMaterialIndex = -1, bool previewOnly = true)
	{
		int materialIndexFromRay = RENVEVIATools.GetMaterialIndexFromRay(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.CameraObject.WorldToScreenPoint(itemObject.transform.position), 536870912, currentMaterialIndex);
		if (materialIndexFromRay.IsNegative() || materialIndexFromRay.Equals(currentMaterialIndex))
		{
			return currentMaterialIndex;
		}
		// Only an index that was really applied is reset, so the default of -1 skips this step.
		if (!currentMaterialIndex.IsNegative())
		{
			this.ResetMaterial(itemObject, currentMaterialIndex);
		}
		switch (itemObject.ItemObjectSettings.SurfaceObjectType)
		{
			case ItemObjectSettings.SurfaceObjectTypes.TerrainSurfaceMaterial:
			{
				RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.LevelTemplate.TerrainMaterialObjects[materialIndexFromRay].UpdateMaterial(itemObject, previewOnly, true);
				break;
			}
			case ItemObjectSettings.SurfaceObjectTypes.WallSurfaceMaterial:
			{
				if (RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.LevelTemplate.NumberOfWallpapers.IsPositive())
				{
					RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.LevelTemplate.WallMaterialObjects[0].UpdateMaterial(itemObject, previewOnly, true);
					break;
				}
				break;
			}
		}
		return materialIndexFromRay;
	}

	/// <summary>
	/// With a selected tile that has an object, the move tool and layer select are shown and
	/// refreshed and the tile indicator is placed; in every other case both tools are hidden.
	/// </summary>
	public void UpdateUI(bool updateObjects = true)
	{
		if (this.activeInteriorTile.Exists())
		{
			if (this.activeInteriorTile.HasObject)
			{
				// Enabling the move tool also resets the layer to TileObject, which
				// UpdateActiveLayers then checks against what the tile offers.
				if (this.moveToolObject.Exists() && !this.moveToolObject.gameObject.activeSelf)
				{
					this.moveToolObject.Enable();
					this.activeInteriorTileLayer = InteriorTile.Layers.TileObject;
				}
				if (!this.layerSelectObject.gameObject.activeSelf)
				{
					this.layerSelectObject.Enable();
				}
				this.UpdateActiveLayers();
				if (updateObjects)
				{
					this.moveToolObject.UpdateAppearance(null);
					this.layerSelectObject.UpdateAppearance(this.activeInteriorTile.GetItemObject(this.activeInteriorTileLayer), this.activeInteriorTileLayer, this.availableInteriorTileLayers);
				}
				RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.UpdateTileIndicator(this.activeInteriorTile.Row, this.activeInteriorTile.Column, this.activeInteriorTile.GetItemObject(this.activeInteriorTileLayer), this.activeInteriorTileLayer);
				return;
			}
			if (this.layerSelectObject.gameObject.activeSelf)
			{
				this.layerSelectObject.Disable();
			}
			if (this.moveToolObject.gameObject.activeSelf)
			{
				this.moveToolObject.Disable();
			}
		}
		else
		{
			if (this.layerSelectObject.gameObject.activeSelf)
			{
				this.layerSelectObject.Disable();
			}
			if (this.moveToolObject.gameObject.activeSelf)
			{
				this.moveToolObject.Disable();
			}
		}
	}

	/// <summary>
	/// The objectives button is hidden once its rewards are claimed, and its exclamation mark shows
	/// while any objective is newly completed.
	/// </summary>
	public void UpdateWorldMapModeButtons()
	{
		this.objectivesButton.SetActive(!RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.CurrentQuest.ObjectiveRewardsClaimed);
		if (this.objectivesButton.activeSelf)
		{
			this.objectivesButtonExclamationMark.SetActive(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.CurrentQuest.Objectives.Find((Objective o) => {
				return o.NewlyCompleted;
			}) != null);
		}
		this.ratingsButtonLabel.text = RENVEVIADoubleExtension.FormatAmount(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.CurrentQuest.RatingsData.CurrentRating, "{0}");
	}

	/// <summary>
	/// The touch handler is updated every frame except the one in which a gesture starts, because
	/// the coroutine's first pass runs inside StartCoroutine and updates it then.
	/// </summary>
	public override void Update()
	{
		if (!base.gameObject.activeSelf || this.handlingTouch.Exists() || !RENVEVIAManagerInstance<UIManager>.Instance.HandleGameView)
		{
			this.touchHandler.Update();
			return;
		}
		if (!UICamera.isOverUI && this.touchHandler.TouchBegan && RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView))
		{
			this.handlingTouch = base.StartCoroutine(this.HandleTouchInput());
			return;
		}
		this.touchHandler.Update();
	}

	/// <summary>
	/// Needs a selected tile. With confirmSelection set, as the layer buttons use it, the tile's
	/// current selection is confirmed before the layer changes.
	/// </summary>
	public void UpdateInteriorTileLayer(InteriorTile.Layers newLayer, bool confirmSelection = false)
	{
		if (confirmSelection)
		{
			this.activeInteriorTile.ConfirmSelection();
		}
		this.activeInteriorTileLayer = newLayer;
		this.moveToolObject.UpdateAppearance(null);
		this.layerSelectObject.UpdateAppearance(this.activeInteriorTile.GetItemObject(this.activeInteriorTileLayer), this.activeInteriorTileLayer, this.availableInteriorTileLayers);
	}
}
