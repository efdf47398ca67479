using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Controller used for the translaction tool
/// </summary>
public class MoveToolObject : UIObject {
  
  public enum UpdateTypes {
    Position,
    Scale
  }

  #region Cached Values

  /// <summary>The active interior tile object.</summary>
  private ItemObject activeInteriorTileObject;
  /// <summary>The interior view.</summary>
  private InteriorView interiorView;
  /// <summary>The touch handler.</summary>
  private RENVEVIATouchHandler touchHandler;
  /// <summary>The running movement coroutine.</summary>
  private Coroutine handleMovement;
  /// <summary>The new tile.</summary>
  private InteriorTile newTile;
  /// <summary>The holder object.</summary>
  private Transform holderObject;

  /// <summary>The distance moved limit.</summary>
  [Tooltip("Distance moved before camera movement is handled")]
  [SerializeField]
  private float distanceMovedLimit = 5f;

  #endregion

  /// <summary>
  /// Setter for CurrentMaterialIndex
  /// </summary>
  /// <value>The Index.</value>
  public int CurrentMaterialIndex {
    // Seeds the index handed to interiorView.UpdateMaterial on the next drag of a deployable
    // object. It starts at -1 until it is set here or returned by UpdateMaterial.
    set {
      currentMaterialIndex = value;
    }
  }
  /// <summary>The base scale.</summary>
  private Vector3 baseScale = new Vector3(0.7f, 0.7f, 1f);
  /// <summary>The added scale.</summary>
  private Vector3 addedScale = new Vector3(1.2f, 1.2f, 0f);

  /// <summary>The current material index.</summary>
  private int currentMaterialIndex = -1;
  /// <summary>The cached buttons.</summary>
  private Dictionary<string, Button> cachedButtons = new Dictionary<string, Button>();

  /// <summary>
  /// Gets the active interior tile.
  /// </summary>
  /// <value>The active interior tile.</value>
  private InteriorTile activeInteriorTile {
    get {
      // Read from the interior view on every access. During a drag it follows any selection change
      // made elsewhere.
      return interiorView.ActiveInteriorTile;
    }
  }

  /// <summary>
  /// Gets the selected interior tile layer.
  /// </summary>
  /// <value>The selected interior tile layer.</value>
  private InteriorTile.Layers activeInteriorTileLayer {
    get {
      return interiorView.ActiveInteriorTileLayer;
    }
  }

  /// <summary>
  /// Initializes this instance.
  /// </summary>
  public void Initialize(InteriorView interiorView, RENVEVIATouchHandler touchHandler) {
    // First set the values
    this.interiorView = interiorView;
    this.touchHandler = touchHandler;

    // Then call base class initializer
    base.Initialize();

    // Cache all the children!
    cachedButtons.Add("MoveButton", transform.Find("MoveButton").GetComponent<Button>());
    // Each key must match a child's name exactly. A missing child makes Find return null, and the
    // GetComponent call then throws. Add throws on a repeated key, so Initialize can run only once
    // per instance.
    cachedButtons.Add("RotateButton", transform.Find("RotateButton").GetComponent<Button>());
    cachedButtons.Add("RemoveButton", transform.Find("RemoveButton").GetComponent<Button>());
    cachedButtons.Add("StoreButton", transform.Find("StoreButton").GetComponent<Button>());
    cachedButtons.Add("ConfirmButton", transform.Find("ConfirmButton").GetComponent<Button>());

    // Instantiate the holder object
    holderObject = new GameObject("MoveToolHolderObject").transform;
    holderObject.transform.parent = WorldMapManager.Instance.InteriorTransform;
    // The holder starts at the interior's local origin. A dragged object is parented under it, so
    // moving the holder carries the object with it.
    holderObject.transform.ResetLocal();
  }

  /// <summary>
  /// Enable this instance.
  /// </summary>
  public override void Enable() {
    // Every camera change redraws the tool and its buttons for as long as the tool is enabled.
    WorldMapManager.Instance.ActiveCameraHandler.Subscribe(() => {
      UpdateAppearance();
    });
    base.Enable();
  }

  /// <summary>
  /// Disable this instance.
  /// </summary>
  public override void Disable() {
    base.Disable();
    // The parameterless Unsubscribe is what pairs with the Subscribe made in Enable.
    WorldMapManager.Instance.ActiveCameraHandler.Unsubscribe();
    // Cleared so the next drag takes its object from the active tile or from MoveObject.
    activeInteriorTileObject = null;
  }

  /// <summary>
  /// Updates the appearance of the tool and its buttons for the given (or active) item object.
  /// </summary>
  public void UpdateAppearance(ItemObject itemObject = null) {
    // Update the item template
    if (itemObject.IsNullOrEmpty() && activeInteriorTile.Exists()) {
      // With no item passed in, the item on the active tile at the active layer is used.
      itemObject = activeInteriorTile.GetItemObject(activeInteriorTileLayer);
    }
    if (itemObject.IsNullOrEmpty()) {
      return;
    }

    // Update the position (if they're moving)
    Vector3 interiorTilePosition = handleMovement.Exists() ? holderObject.position : activeInteriorTile.Position;

    // Calculate the image offset
    //       x : 50% -> 100% camera
    // 0.75 + x : 0% -> 100% camera
    float imageOffset = 0.75f + 0.25f * WorldMapManager.Instance.ActiveCameraHandler.ZoomPercentage;

    // Update the transform orientation
    UpdateAppearance(transform, interiorTilePosition, false, false);

    // Update the move button
    UpdateButton(cachedButtons["MoveButton"], interiorTilePosition - new Vector3(0, 0, imageOffset), !itemObject.IsStatic);

    // Fetch the localPosition
    Vector3 localPosition = cachedButtons["MoveButton"].transform.localPosition;
    // The move button's local position, with y zeroed, is the extra local offset for the rotate,
    // remove and store buttons. The buttons sit imageOffset world units from the tile: 0.75 at
    // zoom 0, 0.875 at 0.5 and 1.0 at 1.
    localPosition.y = 0f;

    // Update the rotate button
    bool rotateButtonActive = !itemObject.IsStatic && !itemObject.IsDeployable && 
      (activeInteriorTileLayer != InteriorTile.Layers.WallObject && activeInteriorTileLayer != InteriorTile.Layers.PlacableWallObject
        ? true : activeInteriorTile.Exists() && activeInteriorTile.NeighbourWallDirections.Count > 1);
    // Rotation needs an item that is neither static nor deployable. On the two wall layers it also
    // needs more than one neighbouring wall direction. The remove and store buttons below share
    // the left slot: remove is forced off for storable items and store for the rest, so only one
    // of them shows.
    UpdateButton(cachedButtons["RotateButton"], interiorTilePosition + new Vector3(imageOffset, 0, 0), rotateButtonActive, localPosition, false);

    // Update the remove button
    UpdateButton(cachedButtons["RemoveButton"], interiorTilePosition - new Vector3(imageOffset, 0, 0), itemObject.IsDestroyable, localPosition, itemObject.IsStorable);

    // Update the store button
    UpdateButton(cachedButtons["StoreButton"], interiorTilePosition - new Vector3(imageOffset, 0, 0), itemObject.IsStorable, localPosition, !itemObject.IsStorable);

    // Update the confirm button
    UpdateButton(cachedButtons["ConfirmButton"], interiorTilePosition + new Vector3(0, 0, imageOffset), itemObject.IsDeployable, Vector3.zero, !itemObject.IsDeployable || !interiorView.IsValidPlacableObject(itemObject));
    // The confirm button takes the move button's local x and keeps its own y and z, so the two
    // line up. It is forced off unless the item is deployable and IsValidPlacableObject accepts
    // it.
    cachedButtons["ConfirmButton"].transform.localPosition = new Vector3(cachedButtons["MoveButton"].transform.localPosition.x, cachedButtons["ConfirmButton"].transform.localPosition.y, cachedButtons["ConfirmButton"].transform.localPosition.z);
  }

  /// <summary>
  /// Updates the button.
  /// </summary>
  /// <param name="button">Button.</param>
  /// <param name="worldPosition">World position.</param>
  private void UpdateButton(Button button, Vector3 worldPosition, bool isActive, Vector3 localPositionOffset = default(Vector3), bool forceDisable = false) {
    // A forced-off button is hidden and also set Inactive, so its handler's IsActive check rejects
    // it.
    if (forceDisable) {
      if (button.gameObject.activeSelf) {
        button.gameObject.SetActive(false);
      }
      button.UpdateState(Button.States.Inactive);
    } else {
      if (button.gameObject.activeSelf) {
        button.gameObject.SetActive(true);
      }
      UpdateAppearance(button.transform, worldPosition, true, true, localPositionOffset);

      // Only Active buttons pass the IsActive guards in the Move, Rotate, Remove, Store and
      // Confirm handlers.
      button.UpdateState(isActive ? Button.States.Active : Button.States.Inactive);
    }
  }

  /// <summary>
  /// Updates the transform appearance.
  /// </summary>
  /// <param name="transform">Transform.</param>
  /// <param name="worldPosition">World position.</param>
  private void UpdateAppearance(Transform transform, Vector3 worldPosition, bool viewportLimitation = true, bool updateScale = true, Vector3 localPositionOffset = default(Vector3)) {
    // Update the viewport value
    Vector3 cachedPosition = WorldMapManager.Instance.ActiveCameraHandler.CameraObject.WorldToViewportPoint(worldPosition);

    // Handle if the buttons are visible
    if (!viewportLimitation || (cachedPosition.x >= -0.2f && cachedPosition.x <= 1.2f && cachedPosition.y >= -0.2f && cachedPosition.y <= 1.2f)) {
      // The element stays shown while its point lies within 20% of the viewport beyond any edge
      // (-0.2 to 1.2). Beyond that it is deactivated. Without viewportLimitation it is always
      // shown.
      if (!transform.gameObject.activeSelf) {
        transform.gameObject.SetActive(true);
      }
      // The world camera's viewport point is mapped through the UI camera, so the element overlays
      // the world position. z is zeroed to keep it on the UI plane.
      Vector3 newWorldPosition = UIManager.Instance.GetCamera<InteriorView>().ViewportToWorldPoint(cachedPosition);
      newWorldPosition.z = 0f;
      transform.position = newWorldPosition;
      // The offset is added in local space, after the world placement.
      transform.localPosition += localPositionOffset;
      if (updateScale) {
        Vector3 screenPosition = WorldMapManager.Instance.ActiveCameraHandler.CameraObject.WorldToScreenPoint(worldPosition);
        // With a ray distance of 2 the scale is (0.7, 0.7, 1) + (0.6, 0.6, 0) = (1.3, 1.3, 1). z
        // always stays 1, because addedScale.z is 0.
        transform.localScale = baseScale + addedScale / screenPosition.GetDistanceFromRay();
      }
    } else if (transform.gameObject.activeSelf) {
      transform.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Moves the object that is passed
  /// </summary>
  /// <param name="itemObject">The ItemObject object.</param>
  public void MoveObject(ItemObject itemObject) {
    activeInteriorTileObject = itemObject;
    // StartMovingObject replaces this object with the active tile's item whenever a tile is
    // active.
    StartMovingObject();
  }

  /// <summary>
  /// Initializes the object movement.
  /// </summary>
  public void StartMovingObject() {
    // No drag starts while the move button is inactive.
    if (!cachedButtons["MoveButton"].IsActive) {
      return;
    }
    if (activeInteriorTile.Exists()) {
      activeInteriorTileObject = activeInteriorTile.GetItemObject(activeInteriorTileLayer);
    }
    // The direction is recorded so that a rejected drop can restore it in StopMovingObject.
    activeInteriorTileObject.OriginalDirection = activeInteriorTileObject.Direction;
    if (activeInteriorTileLayer.Equals(InteriorTile.Layers.PlacableTileObject)) {
      ItemObject tileObject = activeInteriorTile.GetItemObject(InteriorTile.Layers.TileObject);
      // An item on the placable tile layer is lifted by the offset of the tile object beneath it.
      activeInteriorTileObject.UpdatePosition(true, tileObject.MovingPositionOffset, true);
    }
    // Reset the holder object position to that of the current object
    holderObject.transform.position = new Vector3(Mathf.Round(activeInteriorTileObject.transform.position.x), 0f, Mathf.Round(activeInteriorTileObject.transform.position.z));

    // Reset the transform parent and set the movement bool
    activeInteriorTileObject.transform.parent = holderObject;
    // The parent assignment above keeps the world position. A holder snapped to (3, 0, 8) under an
    // object at (3.4, 0.5, 7.6) leaves the object in place with a local offset of (0.4, 0.5,
    // -0.4).
    activeInteriorTileObject.IsMoving = true;

    // Handle the deployableObject material
    if (activeInteriorTileObject.IsDeployable) {
      // The returned index is kept and fed into the next UpdateMaterial call.
      currentMaterialIndex = interiorView.UpdateMaterial(activeInteriorTileObject, currentMaterialIndex);
    }

    // Start/reset the coroutine
    handleMovement = StartCoroutine(HandleMovingObject());
  }

  /// <summary>
  /// Handles the object movement.
  /// </summary>
  /// <returns>The object movement.</returns>
  private IEnumerator HandleMovingObject() {
    // Declare variables
    bool handlingMovement = true;
    Vector2 touchPosition = new Vector2();
    InteriorTile currentTile = activeInteriorTile;
    // newTile starts at the origin tile. A release without reaching another tile therefore fails
    // StopMovingObject's tile-change test and reverts.
    newTile = currentTile;
    bool handleCameraMovement = false;
    Vector2 startPosition = new Vector2();

    // Loop until we stop handling movement
    while (handlingMovement) {

      // Fetch the touch handler
      touchHandler.Update();
      // A zero vector means "not yet sampled". A touch at exactly (0, 0) is re-read on every
      // frame.
      if (touchPosition.Equals(new Vector2())) {
        touchPosition = touchHandler.Position;
      }
      if (startPosition.Equals(new Vector2())) {
        startPosition = touchHandler.Position;
      }

      // If the touch has ended, stop handling movement
      if (touchHandler.TouchEnded) {
        // StopMovingObject ends this coroutine through StopCoroutine and clears handleMovement
        // itself. If the move button is no longer active it returns early, and the drag keeps
        // running.
        StopMovingObject();
      } else if (touchHandler.IsTouching) {

        // Move the object
        // 1. Update the position of the holder object
        Vector3 previousTouchPosition = ((Vector3)touchPosition).GetPointFromRay();

        // 2. Update the camera position if the object is near the edge of the screen
        if (!handleCameraMovement) {
          // We need to wait until the dragging has moved some distance to start handling the camera movement
          Vector2 touchPositionDifference = touchHandler.Position - startPosition;
          // Either axis alone reaching the limit (5 by default) turns on edge scrolling for the
          // rest of the drag. A move of (3, -6) turns it on; a move of (4, 4) does not.
          if (Mathf.Abs(touchPositionDifference.x) >= distanceMovedLimit || Mathf.Abs(touchPositionDifference.y) >= distanceMovedLimit) {
            handleCameraMovement = true;
          }
        }

        // Handle the camera movement once the drag has moved far enough
        if (handleCameraMovement) {
          // Handle camera drag movement
          HandleCameraDragMovement(touchPosition);
        }

        // Calculate the delta after the camera has been moved
        Vector3 deltaPosition = ((Vector3)touchHandler.Position).GetPointFromRay() - previousTouchPosition;
        // The previous point is taken before the camera pans and the new one after it, so the
        // object follows both the finger and the pan. y is zeroed to keep the holder on the floor
        // plane.
        deltaPosition.y = 0f;
        holderObject.transform.position += deltaPosition;

        // 3. Handle the/if the tile indicator
        newTile = WorldMapManager.Instance.ActiveInterior.UpdateTileIndicator(
          Mathf.RoundToInt(activeInteriorTileObject.transform.position.z), Mathf.RoundToInt(activeInteriorTileObject.transform.position.x), activeInteriorTileObject, activeInteriorTileLayer);

        // 4. Update the surrounding objects
        if (newTile.Exists()) {
          // 4i. Reset the previous objects
          if (currentTile.IsNullOrEmpty() || !currentTile.Equals(newTile)) {
            // Handle if the object should be material altered
            if (activeInteriorTileObject.IsDeployable) {
              // Deployable items get their material refreshed each time the hovered tile changes.
              currentMaterialIndex = interiorView.UpdateMaterial(activeInteriorTileObject, currentMaterialIndex);
            }
            // Reset the previous tile's objects
            if (currentTile.Exists()) {
              // The items on the tile being left are repositioned once the dragged item is no
              // longer over it.
              currentTile.UpdatePositions();
            }

            // Verify if the current interiorTile has any walls
            if (newTile.HasNeighbourWalls) {
              if (activeInteriorTileLayer.Equals(InteriorTile.Layers.WallObject) || activeInteriorTileLayer.Equals(InteriorTile.Layers.PlacableWallObject)) {
                List<EntityObject.Directions> availableDirections = newTile.NeighbourWallDirections;
                if (!availableDirections.Contains(activeInteriorTileObject.Direction)) {
                  // A wall item facing no wall here is turned toward a wall. Each direction's
                  // underlying value is treated as degrees, and with several candidates the first
                  // within 90 degrees wins. From 0, the candidates {90, 180} yield 90. Find
                  // returns the enum's default value when no direction is within 90 degrees.
                  if (availableDirections.Count.IsSingular()) {
                    activeInteriorTileObject.Direction = availableDirections.First();
                  } else {
                    activeInteriorTileObject.Direction = availableDirections.Find(d=>(Mathf.Abs(Mathf.DeltaAngle((float)activeInteriorTileObject.Direction, (float)d)) <= 90f));
                  }
                }
              }
            }

            // Update the object height if the object is on a flatsurface
            ItemObject currentObjectAtLayer = newTile.GetItemObject(activeInteriorTileLayer);
            if (activeInteriorTileLayer.Equals(InteriorTile.Layers.PlacableTileObject)) {
              // Items on the placable layers are positioned against the surface layer beneath
              // them.
              UpdatePlacableObject(newTile, InteriorTile.Layers.TileObject);
            } else if (activeInteriorTileLayer.Equals(InteriorTile.Layers.PlacableWallObject)) {
              UpdatePlacableObject(newTile, InteriorTile.Layers.WallObject);
            } else if (currentObjectAtLayer.Exists()) {
              // When the tile's item at this layer is the dragged item itself, the item placed on
              // it is compared instead.
              if (currentObjectAtLayer.Equals(activeInteriorTileObject) && currentObjectAtLayer.PlacableItemObject.Exists()) {
                currentObjectAtLayer = currentObjectAtLayer.PlacableItemObject;
              }
              if (activeInteriorTileObject.IsFlatSurface && currentObjectAtLayer.IsPlacableOnFlatSurface) {
                activeInteriorTileObject.UpdatePosition();
                // When stacking, the lower flat surface is positioned normally and the upper item
                // is lifted by the lower one's MovingPositionOffset.
                currentObjectAtLayer.UpdatePosition(true, activeInteriorTileObject.MovingPositionOffset);
              } else if (activeInteriorTileObject.IsPlacableOnFlatSurface && currentObjectAtLayer.IsFlatSurface) {
                currentObjectAtLayer.UpdatePosition();
                activeInteriorTileObject.UpdatePosition(true, currentObjectAtLayer.MovingPositionOffset);
              } else {
                activeInteriorTileObject.UpdatePosition();

              }
            } else {
              activeInteriorTileObject.UpdatePosition();
            }

            // Restore the position of previous tile's item
            if (currentTile.Exists()) {
              // The previous tile's items are reset only after the new tile has been handled.
              currentTile.ResetPosition(activeInteriorTileObject);
            }

            // Update the current tile as the currently hovered-over interiorTile
            currentTile = newTile;
          }
        } else {
          // Off-grid frames keep the last hovered tile, so a release there drops onto that tile.
          newTile = currentTile;
        }
        // Update the information box
        UpdateAppearance(activeInteriorTileObject);

        // Update the previous touch position
        touchPosition = touchHandler.Position;
      }

      // Continue
      yield return null;
    }

    // Set the stored movement run coroutine variable to null
    handleMovement = null;
  }

  /// <summary>
  /// Handles the Camera movement before dragging if the position is within the drag bounds
  /// </summary>
  /// <param name="touchPosition">The touch position.</param>
  private void HandleCameraDragMovement(Vector2 touchPosition) {
    // Handle the camera view movement using the axis offset
    float pixelDistanceDetection = Screen.height * 0.15f;
    // On a 1080x1920 screen the zone reaches 288 px in from each edge. On the left it reaches a
    // further 66.42 px.
    float pixelCorrectionForPhone = (Screen.width * 0.0615f);

    // Handle if the currently moving object is allowed to move the camera view
    Vector3 targetPosition = Vector3.zero;
    Vector3 holderObjectScreenPosition = WorldMapManager.Instance.ActiveCameraHandler.CameraObject.WorldToScreenPoint(activeInteriorTileObject.transform.position);
    // The target is whichever of the touch and the object lies further into an edge zone.
    if (IsInMovementZone(touchPosition, holderObjectScreenPosition, out targetPosition, pixelDistanceDetection, pixelCorrectionForPhone)) {
      float xDeltaDistance = (targetPosition.x >= Screen.width - pixelDistanceDetection) ? Screen.width - targetPosition.x : targetPosition.x <= pixelDistanceDetection ? targetPosition.x - pixelCorrectionForPhone : 0f;
      float yDeltaDistance = (targetPosition.y >= Screen.height - pixelDistanceDetection) ? Screen.height - targetPosition.y : targetPosition.y <= pixelDistanceDetection ? targetPosition.y : 0f;
      float deltaPercentage = 1f - (xDeltaDistance.Min(0f) + yDeltaDistance.Min(0f)) / pixelDistanceDetection;
      // The target's offset from the viewport centre, with screen y mapped to world z. A target at
      // viewport (0.9, 0.5) gives (-0.4, 0, 0).
      Vector3 amountOffset = new Vector3(0.5f, 0.5f, 0f) - WorldMapManager.Instance.ActiveCameraHandler.CameraObject.ScreenToViewportPoint(targetPosition);
      amountOffset.z = amountOffset.y;
      amountOffset.y = 0f;
      // Scaled by frame time, so the pan speed does not depend on frame rate.
      amountOffset *= Time.deltaTime * 10f * deltaPercentage.Min(0.3f);
      WorldMapManager.Instance.ActiveCameraHandler.HandleMovement(amountOffset);
      // The touch is re-sampled after the pan, before the caller measures the drag delta.
      touchHandler.Update();
    }
  }

  /// <summary>
  /// Verifies if the position is in the movement zone
  /// </summary>
  /// <returns><c>true</c> if the position is in the movement zone; otherwise, <c>false</c>.</returns>
  /// <param name="postionA">Now position (touching/sliding).</param>
  /// <param name="positionB">InteriorTile position in screen coordinates.</param>
  /// <param name="targetPosition">Position that needs to remain in the pixel value</param>
  private bool IsInMovementZone(Vector3 positionA, Vector3 positionB, out Vector3 targetPosition, float pixelsFromSide, float pixelCorrection) {
    targetPosition = Vector3.zero;
    if (positionA.x >= Screen.width - pixelsFromSide) {
      targetPosition.x = positionA.x;
    } else if (positionA.x <= pixelsFromSide + pixelCorrection) {
      targetPosition.x = positionA.x;
    }
    if (positionB.x >= Screen.width - pixelsFromSide) {
      // On the right edge the larger x wins, and on the left edge the smaller x wins. Either way
      // the point further into the zone is kept. The y axis below works the same way.
      targetPosition.x = targetPosition.x.IsNeutral() || positionB.x > targetPosition.x ? positionB.x : targetPosition.x;
    } else if (positionB.x <= pixelsFromSide + pixelCorrection) {
      targetPosition.x = targetPosition.x.IsNeutral() || positionB.x < targetPosition.x ? positionB.x : targetPosition.x;
    }

    if (positionA.y >= Screen.height - pixelsFromSide) {
      targetPosition.y = positionA.y;
    } else if (positionA.y <= pixelsFromSide) {
      targetPosition.y = positionA.y;
    }
    if (positionB.y >= Screen.height - pixelsFromSide) {
      targetPosition.y = targetPosition.y.IsNeutral() || positionB.y > targetPosition.y ? positionB.y : targetPosition.y;
    } else if (positionB.y <= pixelsFromSide) {
      targetPosition.y = targetPosition.y.IsNeutral() || positionB.y < targetPosition.y ? positionB.y : targetPosition.y;
    }

    // An axis with neither point in a zone falls back to the touch value.
    if (targetPosition.x.IsNeutral()) {
      targetPosition.x = positionA.x;
    }
    if (targetPosition.y.IsNeutral()) {
      targetPosition.y = positionA.y;
    }

    // Only the left-edge test includes pixelCorrection.
    return targetPosition.x >= Screen.width - pixelsFromSide || targetPosition.x <= pixelCorrection + pixelsFromSide || targetPosition.y >= Screen.height - pixelsFromSide || targetPosition.y <= pixelsFromSide;
  }

  /// <summary>
  /// Updates the placable object if it's placed on a surface.
  /// </summary>
  /// <param name="newTile">New tile.</param>
  /// <param name="surfaceLayer">Surface layer.</param>
  private void UpdatePlacableObject(InteriorTile newTile, InteriorTile.Layers surfaceLayer) {
    ItemObject surfaceLayerObject = newTile.GetItemObject(surfaceLayer);
    if (surfaceLayerObject.Exists() && surfaceLayerObject.IsFlatSurface) {
      activeInteriorTileObject.UpdatePosition(true, surfaceLayerObject.MovingPositionOffset);
    } else {
      activeInteriorTileObject.UpdatePosition();
    }
  }

  /// <summary>
  /// Stops the object movement.
  /// </summary>
  public void StopMovingObject() {
    // Verify if the method is available to fire
    if (handleMovement.IsNullOrEmpty()) {
      // Without a running drag there is nothing to stop.
      return;
    }

    // Only stop when the move button is active
    if (!cachedButtons["MoveButton"].IsActive) {
      // While the move button is inactive the drag is left running.
      return;
    }

    // Stop the movement coroutine
    StopCoroutine(handleMovement);
    // Cleared here because the coroutine's own cleanup after its loop does not run once it is
    // stopped.
    handleMovement = null;
    activeInteriorTileObject.IsMoving = false;
    // The object is returned to the interior's object holder, and it keeps its world position.
    activeInteriorTileObject.transform.parent = WorldMapManager.Instance.ActiveInterior.ObjectHolder;

    // Update the check if the option is available
    if (newTile.Exists() && (activeInteriorTile.IsNullOrEmpty() || !newTile.Equals(activeInteriorTile)) && newTile.IsValid(activeInteriorTileObject, activeInteriorTileLayer)) {
      // Storable items do not count toward Move objectives.
      if (!activeInteriorTileObject.IsStorable) {
        WorldMapManager.Instance.ActiveInterior.UpdateObjectives(Objective.ObjectiveTypes.Move, Objective.ObjectiveUpdateTypes.Add, activeInteriorTileObject.ItemObjectSettings, 1, activeInteriorTileObject);
      }
      if (activeInteriorTile.Exists()) {
        activeInteriorTile.UnsetItemObject(activeInteriorTileLayer);
      }
      activeInteriorTileObject.PlacableItemObject = null;
      // The last argument is true only when the item had no origin tile.
      newTile.SetItemObject(activeInteriorTileObject, activeInteriorTileLayer, activeInteriorTile.IsNullOrEmpty());
      activeInteriorTileObject.transform.position = newTile.Position;
      newTile.UpdatePositions();
      if (activeInteriorTile.Exists()) {
        activeInteriorTile.UpdatePositions();
      }
      interiorView.SelectTile(WorldMapManager.Instance.ActiveInterior.SelectTile(newTile.Row, newTile.Column), true);
      interiorView.UpdateInteriorTileLayer(newTile.GetItemObjectLayer(activeInteriorTileObject));
    } else {
      if (activeInteriorTile.Exists()) {
        // On a rejected drop the item returns to its origin tile and its recorded direction.
        activeInteriorTileObject.transform.position = activeInteriorTile.Position;
        activeInteriorTile.UpdatePositions();
        if (!activeInteriorTileObject.Direction.Equals(activeInteriorTileObject.OriginalDirection)) {
          activeInteriorTileObject.Direction = activeInteriorTileObject.OriginalDirection;
        }
        interiorView.UpdateUI(true);
      } else {
        // A rejected item that has no origin tile is destroyed, and the tile selection is cleared.
        activeInteriorTileObject.Destroy();
        WorldMapManager.Instance.ActiveInterior.DeselectActiveTile();
        interiorView.UpdateUI(true);
      }
    }
    // Update the tile indicator
    if (activeInteriorTile.Exists()) {
      // The indicator is redrawn on the tile that is now selected.
      WorldMapManager.Instance.ActiveInterior.UpdateTileIndicator(activeInteriorTile.Row, activeInteriorTile.Column, activeInteriorTileObject, activeInteriorTileLayer);
    }
  }

  /// <summary>
  /// Rotates the interior object.
  /// </summary>
  public void RotateInteriorObject() {
    if (!cachedButtons["RotateButton"].IsActive) {
      return;
    }
    if (activeInteriorTile.Exists()) {
      // The rotate sound plays only when a tile is active to rotate.
      activeInteriorTile.RotateTileObject(activeInteriorTileLayer);

      // Play audio
      AudioManager.Instance.PlayAudio("ROTATE_ITEM");
    }
  }

  /// <summary>
  /// Removes the interior object.
  /// </summary>
  public void RemoveInteriorObject() {
    if (!cachedButtons["RemoveButton"].IsActive) {
      return;
    }
    interiorView.RemoveCurrentObject();

    // Play audio
    AudioManager.Instance.PlayAudio("DESTROY_ITEM");
  }

  /// <summary>
  /// Stores the interior object.
  /// </summary>
  public void StoreInteriorObject() {
    if (!cachedButtons["StoreButton"].IsActive) {
      return;
    }
    // Storing plays the same sound as removing.
    interiorView.StoreCurrentObject();

    // Play audio
    AudioManager.Instance.PlayAudio("DESTROY_ITEM");
  }

  /// <summary>
  /// Confirms the interior object.
  /// </summary>
  public void ConfirmInteriorObject() {
    if (!cachedButtons["ConfirmButton"].IsActive) {
      return;
    }

    interiorView.ConfirmCurrentObject();
  }

  
}
