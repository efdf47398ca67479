/*
 * Runs the world map screen. Each frame it shows or hides its overlay controls, and it turns a
 * touch on the map into panning, pinch zooming or a tap on a structure plot. Update starts the
 * HandleTouchInput coroutine when a touch begins off the UI in the world map state. That coroutine
 * then handles the touch until it ends, while Update only advances the touch handler. Floater
 * objects registered through AddFloaterObject are enabled and disabled together with the view.
 * Initialize finds child objects by path once, and Update uses them.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

public class WorldMapView : GameView
{
    #region Structs
    [Flags]
    public enum WorldMapFloaterTypes
    {
        WorldMapRegionPurchaseFloater,
        WorldMapStructurePlotPurchaseFloater,
        WorldMapRegionCollectCurrencyFloater,
        WorldMapStructurePlotCollectCurrencyFloater,
        TutorialArrowFloater,
        WorldMapStructurePlotRatingFloater,
        WorldMapRegionRatingFloater,
    }
    #endregion
    #region Variables
    private GameObject castawayParadiseObject;

    private GameObject ratingsView;
    private WorldMapFloaterModeButton worldMapFloaterModeButton;
    private RatingCurrencyBoostObject ratingCurrencyBoostObject;

    /// <summary>
    /// Used by both Update and the touch coroutine. It is subscribed in Enable and unsubscribed in
    /// Disable.
    /// </summary>
    private RENVEVIATouchHandler touchHandler = new RENVEVIATouchHandler();
    [SerializeField]
    [Tooltip("Distance moved before camera movement is handled")]
    private float distanceMovedLimit = 5f;
    /// <summary>
    /// On the first Load this also opens the sidebar, sets the next tutorial, may open the rating
    /// popup and plays the main theme. Later loads skip all of these.
    /// </summary>
    private bool initialLoad = true;

    private List<FloaterObject> worldMapFloaterObjects = new List<FloaterObject>();
    /// <summary>
    /// Non-null while a touch is being handled; Update starts no new touch coroutine while it is
    /// set.
    /// </summary>
    private Coroutine handlingTouch;
    #endregion
    #region Formulas
    private bool OnTouchStart()
    {
        return true;
    }

    private void OnTouchPressed(float timeElapsed, bool handleCameraMovement, Vector2 touchPosition, ref Vector2 previousTouchPosition)
    {
        // The camera moves by the difference between the two touch points, each projected by
        // GetPointFromRay. The current point then becomes the base, so each frame pans only by its
        // own step.
        if (handleCameraMovement && !touchPosition.Equals(previousTouchPosition))
        {
            Vector3 movement = ((Vector3)touchPosition).GetPointFromRay() - ((Vector3)previousTouchPosition).GetPointFromRay();
            RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.HandleMovement(movement);
            // Written back through ref so the coroutine's stored position follows the finger.
            previousTouchPosition = touchPosition;
        }
    }

    private void OnTouchReleased(float timeElapsed, bool handleCameraMovement, Vector3 touchPosition)
    {
        // A touch that became panning or zooming never selects a plot. Only a still tap is raycast
        // against structure plots.
        if (!handleCameraMovement)
        {
            GameObject hitStructurePlotObject = touchPosition.GetObjectFromRay(268435456);
            if (hitStructurePlotObject.Exists())
            {
                HandleStructurePlotObject(hitStructurePlotObject);
            }
        }
    }

    #region Specific
    private void HandleStructurePlotObject(GameObject structurePlotObject)
    {
        // The hit object must carry a StructurePlotObject component, whose plot handles the tap.
        structurePlotObject.GetComponent<StructurePlotObject>().WorldMapStructurePlot.HandleStructurePlot();
    }
    #endregion
    #endregion

    #region Enumeration
    public override IEnumerator Load()
    {
        RENVEVIAManagerInstance<UIManager>.Instance.Set<WorldMapView>();

        if (initialLoad)
        {
            RENVEVIAManagerInstance<UIManager>.Instance.Set<SidebarMenu>();

            RENVEVIAManagerInstance<TutorialManager>.Instance.SetNextTutorial();

            // The rating collection popup opens only in regions mode, and only when rating data is
            // filled.
            if (BuildProfile.Instance.CastawayHomeSettings.WorldMapMode.Equals(CastawayHomeSettings.WorldMapModes.WorldMapRegionsMode) && RatingsData.AvailableRatingsData.IsFilled())
            {
                RENVEVIAManagerInstance<UIManager>.Instance.Set<CollectRatingCurrencyPopup>();
            }

            RENVEVIAManagerInstance<AudioManager>.Instance.PlayAudio("MAIN_THEME");
        }

        // The tip call runs on every load, not only the first.
        RENVEVIAManagerInstance<TutorialManager>.Instance.ShowTip("FIRST_TIME_WORLD_MAP_VIEW");

        initialLoad = false;

        yield break;
    }

    private IEnumerator HandleTouchInput()
    {
        // Touches outside the world map state are ignored.
        if (!RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.WorldMapView) || !OnTouchStart())
        {
            yield break;
        }

        float timeElapsed = 0f;
        bool handlingInput = true;
        bool hasScaled = false;
        Vector2 touchPosition = new Vector2();
        bool handleCameraMovement = false;

        while (handlingInput)
        {
            touchHandler.Update();

            // A zero vector means there is no base point yet. On the first frame, or after a pinch
            // clears it, the current touch becomes the base.
            if (touchPosition.Equals(new Vector2()))
            {
                touchPosition = touchHandler.Position;
            }

            // On release, the tap handler gets the final position and whether this touch had
            // turned into camera movement.
            if (touchHandler.TouchEnded)
            {
                OnTouchReleased(timeElapsed, handleCameraMovement, touchHandler.Position);
                handlingInput = false;
            }
            else if (touchHandler.IsTouching)
            {
                float scaling = touchHandler.Scale;
                // Any pinch marks the touch as camera movement, so its release never counts as a
                // tap. It also moves the base point to the current position.
                if (!scaling.IsNeutral())
                {
                    hasScaled = true;
                    handleCameraMovement = true;

                    RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.HandleZooming(scaling * RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.PinchZoomFactor);
                    touchPosition = touchHandler.Position;
                }
                else if (!touchHandler.Scaling)
                {
                    // On the first frame after a pinch stops, the base point is cleared and the
                    // camera registers its base again, so panning starts over from the next
                    // frame's position.
                    if (hasScaled)
                    {
                        touchPosition = new Vector2();
                        RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveCameraHandler.RegisterBasePoint();
                        hasScaled = false;
                    }
                    else
                    {
                        // Once the drag passes the limit, the touch stays camera movement until it
                        // ends.
                        if (!handleCameraMovement)
                        {
                            Vector2 touchPositionDifference = touchHandler.Position - touchPosition;
                            if (Mathf.Abs(touchPositionDifference.x) >= distanceMovedLimit || Mathf.Abs(touchPositionDifference.y) >= distanceMovedLimit)
                            {
                                handleCameraMovement = true;
                            }
                        }
                        OnTouchPressed(timeElapsed, handleCameraMovement, touchHandler.Position, ref touchPosition);
                    }
                }

                // Only this branch yields, so a release or a lost touch ends the loop in the same
                // frame.
                yield return null;

                timeElapsed += Time.deltaTime;
            }
            else
            {
                // The touch is neither ended nor active, so it is dropped without a tap.
                handlingInput = false;
            }
        }

        // Clearing the handle lets Update start the next touch.
        handlingTouch = null;
        yield break;
    }
    #endregion

    public override void Initialize()
    {
        // The initialized guard makes the world map setup and the child lookups run only once.
        if (!initialized)
        {
            base.Initialize();

            RENVEVIAManagerInstance<WorldMapManager>.Instance.InitializeWorldMap();

            // The children are found by fixed hierarchy paths, so renaming or moving them breaks
            // these lookups.
            ratingsView = transform.FindChild("RatingsView").gameObject;
            worldMapFloaterModeButton = transform.FindChild("AnchorBottomLeft/WorldMapFloaterModeButton").GetComponent<WorldMapFloaterModeButton>();
            worldMapFloaterModeButton.Initialize();
            ratingCurrencyBoostObject = transform.FindChild("AnchorBottomRight/RatingCurrencyBoostObject").GetComponent<RatingCurrencyBoostObject>();
            ratingCurrencyBoostObject.Initialize();

            castawayParadiseObject = transform.FindChild("AnchorTopRight/CastawayParadiseButton").gameObject;
        }
    }

    public override void Enable()
    {
        touchHandler.Subscribe();
        base.Enable();
        UpdateUI();
        RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapTransform.gameObject.SetActive(true);
        // The world map camera handler may be missing, so its base point and settings are
        // refreshed only when it exists.
        if (RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapCameraHandler.Exists())
        {
            RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapCameraHandler.RegisterBasePoint();
            RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapCameraHandler.UpdateSpecificSettings();
        }

        // Floaters added while the view was hidden get enabled here.
        worldMapFloaterObjects.HandleAction(o => o.Enable());
    }

    public void AddFloaterObject(FloaterObject worldMapFloaterObject)
    {
        worldMapFloaterObjects.SafelyAdd(worldMapFloaterObject);
        // A floater added while the view is active in the hierarchy is enabled at once; otherwise
        // Enable turns it on later.
        if (gameObject.activeInHierarchy)
        {
            worldMapFloaterObject.Enable();
        }
    }

    public void UpdateFloaterObjects<T>(Action<T> updateAction) where T : FloaterObject
    {
        for (int i = 0; i < worldMapFloaterObjects.Count; i++)
        {
            // Floaters of other types are skipped, so one list serves every kind of floater.
            if (worldMapFloaterObjects[i] is T)
            {
                updateAction(worldMapFloaterObjects[i] as T);
            }
        }
    }

    public void RemoveFloaterObject(FloaterObject worldMapFloaterObject)
    {
        worldMapFloaterObjects.SafelyRemove(worldMapFloaterObject);
    }

    public override void Disable()
    {
        // Reverses Enable: floaters first, then the base view, then the touch handler and the
        // world map transform.
        worldMapFloaterObjects.HandleAction(o => o.Disable());
        base.Disable();
        touchHandler.Unsubscribe();
        RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapTransform.gameObject.SetActive(false);
    }

    public override void Update()
    {
        ratingCurrencyBoostObject.HandleBoost();
        worldMapFloaterModeButton.HandleMode();

        // An active power-up or tutorial hides the mode button and both mode-specific overlays.
        bool noBlockingInput = RatingsData.ActivePowerUp.IsNullOrEmpty() && RENVEVIAManagerInstance<TutorialManager>.Instance.ActiveTutorial.IsNullOrEmpty();
        // The paradise button shows only in collect currency mode, and the ratings view only in
        // ratings mode.
        RENVEVIATools.UpdateObject(castawayParadiseObject, WorldMapFloaterModeButton.WorldMapFloaterMode.Equals(WorldMapFloaterModeButton.WorldMapFloaterModes.CollectCurrencyMode) && noBlockingInput);
        RENVEVIATools.UpdateObject(worldMapFloaterModeButton.gameObject, noBlockingInput);
        RENVEVIATools.UpdateObject(ratingsView, WorldMapFloaterModeButton.WorldMapFloaterMode.Equals(WorldMapFloaterModeButton.WorldMapFloaterModes.RatingsMode) && noBlockingInput);

        // While the view is hidden, a touch is in progress or the UI manager is not handling the
        // game view, Update only advances the touch handler.
        if (!gameObject.activeSelf || handlingTouch.Exists() || !RENVEVIAManagerInstance<UIManager>.Instance.HandleGameView)
        {
            touchHandler.Update();
        }
        else
        {
            // A new touch goes to the coroutine only when it begins off the UI and the game is in
            // the world map state.
            if (!UICamera.isOverUI && touchHandler.TouchBegan && RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.WorldMapView))
            {
                handlingTouch = StartCoroutine(HandleTouchInput());
            }
            else
            {
                touchHandler.Update();
            }
        }
    }

    #region Updates
    public void UpdateUI()
    {
    }
    #endregion

    #region Specific
    public void OpenCastawayParadisePopup()
    {
        RENVEVIAManagerInstance<UIManager>.Instance.Set<CastawayParadisePopup>();
    }
    #endregion

    public override IEnumerator ClearView()
    {
        // A touch in progress is stopped and its handle cleared, so no pan carries over into the
        // cleared view.
        if (handlingTouch.Exists())
        {
            StopCoroutine(handlingTouch);
        }
        handlingTouch = null;
        // The base ClearView runs as its own coroutine and is not waited on, so this enumerator
        // ends at once.
        StartCoroutine(base.ClearView());
        yield break;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // On resume, with no power-up active and no popup open, the same rating popup check as the
        // first Load runs again.
        if (!pauseStatus && RatingsData.ActivePowerUp.IsNullOrEmpty() && !RENVEVIAManagerInstance<UIManager>.Instance.IsActive(UIObject.ObjectTypes.Popup))
        {
            if (BuildProfile.Instance.CastawayHomeSettings.WorldMapMode.Equals(CastawayHomeSettings.WorldMapModes.WorldMapRegionsMode) && RatingsData.AvailableRatingsData.IsFilled())
            {
                RENVEVIAManagerInstance<UIManager>.Instance.Set<CollectRatingCurrencyPopup>();
            }
        }
    }
}
