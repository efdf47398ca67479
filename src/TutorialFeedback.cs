/*
 * Shows a tutorial arrow pointing at a target chosen by objectType: a scene object found by path,
 * or the inventory badge for a given mode. Initialize finds the target, then either creates a
 * floating arrow registered with the world map view or an arrow created at the target transform.
 * Clear removes and destroys whichever arrow exists. The arrow references are runtime-only, so
 * Clear should run before Initialize is called again, otherwise a found target replaces the
 * reference and the earlier arrow is no longer tracked.
 */
using System;
using UnityEngine;

/// <summary>
/// Tutorial feedback object
/// </summary>
[System.Serializable]
public class TutorialFeedback : RENVEVIAClass
{
    #region Enums
    /// <summary>
    /// Object types
    /// </summary>
    public enum ObjectTypes
    {
        /// <summary>
        /// FloaterObject gets an arrow in the world map view; UIObject and InventoryObject get one
        /// at the target transform.
        /// </summary>
        FloaterObject, UIObject, InventoryObject
    }

    /// <summary>
    /// Directions
    /// </summary>
    public enum Directions
    {
        Down, Left, Up, Right
    }
    #endregion

    #region Editor
    /// <summary>
    /// The object type
    /// </summary>
    [HideInInspector, SerializeField]
    private ObjectTypes objectType = default(ObjectTypes);

    [SerializeField, HideInInspector]
    private InventoryTab.InventoryModes inventoryMode = default(InventoryTab.InventoryModes);

    /// <summary>
    /// The arrow object that needs to be instantiated.
    /// </summary>
    [HideInInspector, SerializeField]
    private TutorialArrow tutorialArrowObjectResource;

    /// <summary>
    /// The floater arrow object that needs to be instantiated.
    /// </summary>
    [HideInInspector, SerializeField]
    private TutorialArrowFloater tutorialArrowFloaterResource;

    /// <summary>
    /// The target object path.
    /// </summary>
    [HideInInspector, SerializeField]
    private string targetObjectPath;

    /// <summary>
    /// The position offset.
    /// </summary>
    [HideInInspector, SerializeField]
    private Vector3 positionOffset;

    /// <summary>
    /// The direction.
    /// </summary>
    [SerializeField, HideInInspector]
    private Directions direction = default(Directions);
    #endregion

    #region Caching
    [NonSerialized]
    private Transform targetTransform;

    [NonSerialized]
    private TutorialArrowFloater tutorialArrowFloaterObject;

    [NonSerialized]
    private TutorialArrow tutorialArrowObject;

    /// <summary>
    /// Serialized despite sitting with the cache, so it is set per asset and passed to both arrow
    /// kinds.
    /// </summary>
    [SerializeField, HideInInspector]
    private float scaleFactor = 2f;
    #endregion

    public override void Initialize()
    {
        base.Initialize();
        GameObject targetObject = null;

        switch (objectType)
        {
            case ObjectTypes.FloaterObject:
            case ObjectTypes.UIObject:
                // A path that matches no object leaves the target null, and Initialize then
                // creates no arrow.
                targetObject = GameObject.Find(targetObjectPath);
                break;

            case ObjectTypes.InventoryObject:
                SidebarMenu menu = RENVEVIAManagerInstance<UIManager>.Instance.Get<SidebarMenu>();
                if (menu.Exists()) 
                { 
                    InventoryTab tab = menu.GetSidebarTab<InventoryTab>();
                    // Uses the badge of the inventory tab for inventoryMode; without a sidebar
                    // menu the target stays null.
                    targetObject = tab.GetBadgeObject(inventoryMode);
                }
                break;
        }

        if (targetObject.IsNullOrEmpty()) { return; }
        targetTransform = targetObject.transform;

        switch (objectType)
        {
            case ObjectTypes.FloaterObject:
                WorldMapView wmView = RENVEVIAManagerInstance<UIManager>.Instance.Get<WorldMapView>();
                // The floater is given the target's world position at this moment rather than the
                // transform, together with the world map camera handler, UI camera, offset,
                // direction and scale.
                tutorialArrowFloaterObject = wmView.InstantiateUIObject<TutorialArrowFloater>(tutorialArrowFloaterResource, wmView.transform, "TutorialArrowFloater",
                    (TutorialArrowFloater o) =>
                    { o.Initialize(targetTransform.position,
                        RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapCameraHandler,
                        RENVEVIAManagerInstance<UIManager>.Instance.GetCamera<WorldMapView>(),
                        positionOffset, direction, scaleFactor); }, true);
                // Registered with the view so Clear can unregister it before destroying it.
                wmView.AddFloaterObject(tutorialArrowFloaterObject);
                break;

            case ObjectTypes.UIObject:
            case ObjectTypes.InventoryObject:
                tutorialArrowObject = tutorialArrowObjectResource.InstantiateObject(targetTransform,
                    positionOffset, 0, scaleFactor, "TutorialArrow", isScaleable: true);
                tutorialArrowObject.Initialize(positionOffset, direction);
                break;
        }
    }

    /// <summary>
    /// Clears this instance.
    /// </summary>
    public void Clear()
    {
        // Unregisters from the world map view first so the view keeps no reference to the
        // destroyed floater.
        if (tutorialArrowFloaterObject.Exists())
        {
            WorldMapView wmView = RENVEVIAManagerInstance<UIManager>.Instance.Get<WorldMapView>();
            wmView.RemoveFloaterObject(tutorialArrowFloaterObject);
            GameObject.DestroyImmediate(tutorialArrowFloaterObject.gameObject);
            // Nulling the reference makes a repeated Clear do nothing.
            tutorialArrowFloaterObject = null;
        }

        if (tutorialArrowObject.Exists())
        {
            GameObject.DestroyImmediate(tutorialArrowObject.gameObject);
            tutorialArrowObject = null;
        }
    }
}
