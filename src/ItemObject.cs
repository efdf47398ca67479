/*
 * Represents an item placed in an interior. It extends EntityObject with an optional second item
 * resting on it, a set of objective ids, surface offsets taken from its settings, and like and
 * dislike particle effects shared by all items. Changes to the stacked item and to the objective
 * ids are written into Data and followed by a save of the world map data. HandleGameData restores
 * both from saved data, rebuilding the stacked item either at once or through a coroutine on the
 * preview UI. Positioning, rotation, locking and destruction also act on the stacked item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemObject : EntityObject
{
    /// <summary>
    /// One instance per effect is shared by every item and is created on first use by the
    /// LikeParticle and DislikeParticle getters.
    /// </summary>
    private static ParticleSystem likeParticle;
    private static ParticleSystem dislikeParticle;

    /// <summary>
    /// Item resting on this one; it may carry another in turn, and Lock, SetDestroyable,
    /// UpdatePosition and Destroy recurse through that chain.
    /// </summary>
    private ItemObject placableItemObject;

    /// <summary>
    /// Ids of objectives tied to this item; persisted in Data under "objective_ids" as a
    /// comma-joined string and checked by Lock.
    /// </summary>
    private HashSet<string> objectiveIds = new HashSet<string>();

    private bool isMoving;
    private Directions originalDirection;

    public ItemObject PlacableItemObject
    {
        get { return placableItemObject; }

        // Every assignment, null included, rewrites the "placable_object" entry and saves the
        // world map data. So the Initialize overload that takes a stacked item triggers a save
        // even when it passes null.
        set
        {
            placableItemObject = value;
            if (placableItemObject.Exists())
            {
                Data.Set("placable_object", placableItemObject.Data);
            }
            else
            {
                Data.SafelyRemove("placable_object");
            }
            GameData.SaveGameData(GameData.GameDataTypes.WorldMapData);
        }
    }

    public bool IsMoving
    {
        get { return isMoving; }
        set { isMoving = value; }
    }

    public Directions OriginalDirection
    {
        get { return originalDirection; }
        set { originalDirection = value; }
    }

    public HashSet<string> ObjectiveIds
    {
        get { return objectiveIds; }
    }

    public static ParticleSystem LikeParticle
    {
        // Instantiates the prefab from Resources once and leaves it stopped and cleared, so
        // nothing shows until HandleRatingObjectivesData moves and plays it.
        get
        {
            if (likeParticle.IsNullOrEmpty())
            {
                ParticleSystem particle = Resources.Load<ParticleSystem>("Prefabs/Particles/LikeParticle");
                likeParticle = Instantiate(particle);
                likeParticle.transform.eulerAngles = particle.transform.eulerAngles;
                likeParticle.Stop();
                likeParticle.Clear();
            }
            return likeParticle;
        }
    }

    public static ParticleSystem DislikeParticle
    {
        // Same lazy creation as LikeParticle, for the dislike effect.
        get
        {
            if (dislikeParticle.IsNullOrEmpty())
            {
                ParticleSystem particle = Resources.Load<ParticleSystem>("Prefabs/Particles/DislikeParticle");
                dislikeParticle = Instantiate(particle);
                dislikeParticle.transform.eulerAngles = particle.transform.eulerAngles;
                dislikeParticle.Stop();
                dislikeParticle.Clear();
            }
            return dislikeParticle;
        }
    }

    #region Data
    /// <summary>
    /// Rewrites "objective_ids" from the set and saves. An empty set stores an empty string instead
    /// of removing the key. For ids a and b, the stored value is the two joined by a comma, in the
    /// set's enumeration order.
    /// </summary>
    public void UpdateObjectiveIdData()
    {
        if (objectiveIds.IsNullOrEmpty())
        {
            Data.Set("objective_ids", string.Empty);
        }
        else
        {
            List<string> objectiveIds = new List<string>();
            foreach (string id in this.objectiveIds)
            {
                objectiveIds.Add(id);
            }
            Data.Set("objective_ids", string.Join(",", objectiveIds.ToArray()));
        }
        GameData.SaveGameData(GameData.GameDataTypes.WorldMapData);
    }
    #endregion

    #region Handlers
    /// <summary>
    /// Runs the base loading first, then merges saved objective ids into the set and rebuilds the
    /// stacked item from its nested "placable_object" data.
    /// </summary>
    public override void HandleGameData(Hashtable itemData, Transform objectHolder, int row, int column, UIObject previewUI = null, bool isAsync = false)
    {
        base.HandleGameData(itemData, objectHolder, row, column, previewUI, isAsync);

        string objectiveIdsString = itemData.Get("objective_ids");
        if (!string.IsNullOrEmpty(objectiveIdsString))
        {
            // Splitting adds each id once: "q1,q2,q1" leaves two ids in the set, and the rewrite
            // below stores them back in that reduced form.
            string[] objectiveIdList = objectiveIdsString.Split(',');
            foreach (string id in objectiveIdList)
            {
                objectiveIds.Add(id);
            }
            UpdateObjectiveIdData();
        }

        Hashtable placableItemObjectData = itemData.GetHashtable("placable_object");
        if (placableItemObjectData.Exists())
        {
            // The asynchronous path needs previewUI, since the coroutine runs on it. Its callback
            // sets the field directly, so Data is not rewritten and no save happens, unlike the
            // synchronous path through the property.
            if (isAsync)
            {
                previewUI.StartCoroutine(CreateObjectFromDataAsync<ItemObject, ItemObjectSettings>(placableItemObjectData, ObjectTypes.Item, objectHolder, row, column, previewUI, (i) => { placableItemObject = i; }, PositionOffset));
            }
            else
            {
                // PositionOffset places the stacked item at this item's surface offset, rotated by
                // its direction.
                PlacableItemObject = CreateObjectFromData<ItemObject, ItemObjectSettings>(placableItemObjectData, ObjectTypes.Item, objectHolder, row, column, PositionOffset);
            }
        }
    }
    #endregion

    #region Properties
    public ItemObjectSettings ItemObjectSettings
    {
        get { return (ItemObjectSettings)objectSettings; }
    }

    public bool IsFlatSurface
    {
        get { return ItemObjectSettings.SurfaceSetting.Equals(ItemObjectSettings.SurfaceSettings.FlatSurface); }
    }

    public bool IsPlacableOnFlatSurface
    {
        get { return ItemObjectSettings.SurfaceSetting.Equals(ItemObjectSettings.SurfaceSettings.PlacableOnFlatSurface); }
    }

    public Vector3 SurfaceOffset
    {
        get { return ItemObjectSettings.SurfaceOffsetPosition; }
    }

    public Vector3 PositionOffset
    {
        // Rotates the settings' surface offset about the Y axis by the direction's integer value
        // in degrees. With an offset of (1, 0.5, 0) and a direction whose value is 90, the result
        // is (0, 0.5, -1).
        get { return (Quaternion.Euler(new Vector3(0, (int)direction, 0)) * SurfaceOffset); }
    }

    public Vector3 MovingPositionOffset
    {
        get
        {
            // Tile-layer items keep only the height of the offset while moving, so an offset of
            // (1, 0.5, 0) becomes (0, 0.5, 0); other layers use the full rotated offset.
            if (ItemObjectSettings.SurfaceLayerType.Equals(ItemObjectSettings.SurfaceLayerTypes.Tile))
            {
                return new Vector3(0, SurfaceOffset.y, 0);
            }
            return PositionOffset;
        }
    }

    public bool IsDeployable
    {
        // True only for non-grid objects whose category includes the Wallpapers or Floors flag.
        get { return (!ItemObjectSettings.SurfaceObjectType.Equals(ItemObjectSettings.SurfaceObjectTypes.GridObject) && (ItemObjectSettings.ObjectCategory.HasFlag(ItemCategorySettings.ObjectCategories.Wallpapers) || ItemObjectSettings.ObjectCategory.HasFlag(ItemCategorySettings.ObjectCategories.Floors))); }
    }

    public bool IsPurchasable
    {
        // Requires the item to be unlocked and the player's gems to cover the purchase price.
        get { return (ItemObjectSettings.IsUnlocked && PlayerManager.Instance.Currencies.IsTransactionHandlable(PlayerCurrency.CurrencyTypes.Gems, ItemObjectSettings.PurchasePrice, false)); }
    }

    public bool IsSalable
    {
        // Requires the item to be unlocked and its current amount to be positive.
        get { return (ItemObjectSettings.IsUnlocked && ItemObjectSettings.CurrentAmount.IsPositive()); }
    }
    #endregion

    #region Objects
    public static ItemObject CreateObjectFromData(Hashtable itemData, Transform objectHolder, int row, int column)
    {
        return CreateObjectFromData<ItemObject, ItemObjectSettings>(itemData, ObjectTypes.Item, objectHolder, row, column);
    }

    public static IEnumerator CreateObjectFromDataAsync(Hashtable itemData, Transform objectHolder, int row, int column, UIObject previewUI, Action<ItemObject> createdAction)
    {
        yield return previewUI.StartCoroutine(CreateObjectFromDataAsync<ItemObject, ItemObjectSettings>(itemData, ObjectTypes.Item, objectHolder, row, column, previewUI, createdAction));
    }

    /// <summary>
    /// base.Initialize always receives true; the initialize argument only decides whether the item
    /// settings are initialized for this object. Unlike the override below, this overload does not
    /// set objectType itself.
    /// </summary>
    public void Initialize(States objectStates, Directions direction, ItemObject placableItemObject = null, bool initialize = true)
    {
        base.Initialize(objectStates, direction, true);

        PlacableItemObject = placableItemObject;

        if (initialize) { ItemObjectSettings.Initialize(this); }
    }

    public override void Initialize(States objectStates, Directions direction, bool initialize = true)
    {
        base.Initialize(objectStates, direction, true);
        objectType = ObjectTypes.Item;

        if (initialize) { ItemObjectSettings.Initialize(this); }
    }

    /// <summary>
    /// Flattens the item onto y = 0, rounding x and z when asked, then either adds the given offset
    /// (for a stacked item) or repositions its own stacked item. The item passed as
    /// activeInteriorTileObject keeps its current position. Returns the resulting world position.
    /// </summary>
    public Vector3 UpdatePosition(bool isPlacableObject = false, Vector3 positionOffset = default(Vector3), bool roundPosition = false, ItemObject activeInteriorTileObject = null)
    {
        if (activeInteriorTileObject != this)
        {
            transform.position = new Vector3(roundPosition ? Mathf.Round(transform.position.x) : transform.position.x, 0, roundPosition ? Mathf.Round(transform.position.z) : transform.position.z);
        }

        if (isPlacableObject)
        {
            if (activeInteriorTileObject != this)
            {
                transform.position += positionOffset;
            }
        }
        else if (placableItemObject.Exists())
        {
            // The stacked item gets the offset only while this item is not moving. It is always
            // rounded to whole x and z, and it uses MovingPositionOffset while it is itself being
            // moved. Example: a stacked item at (2.4, 0, 3.6) under a still base whose
            // PositionOffset is (0, 0.5, 0) ends at (2, 0.5, 4).
            placableItemObject.UpdatePosition(!isMoving, placableItemObject.isMoving ? MovingPositionOffset : PositionOffset, true, activeInteriorTileObject);
        }

        return transform.position;
    }

    public override void Rotate(List<Directions> availableDirections = null)
    {
        // The stacked item is repositioned because PositionOffset depends on the new direction.
        // Then one Rotate step is counted toward the active interior's objectives.
        base.Rotate(availableDirections);

        if (placableItemObject.Exists())
        {
            UpdatePosition();
        }

        WorldMapManager.Instance.ActiveInterior.UpdateObjectives(Objective.ObjectiveTypes.Rotate, Objective.ObjectiveUpdateTypes.Add, ItemObjectSettings, 1, this);
    }

    public void Lock(HashSet<string> objectiveIds)
    {
        // Any id shared with this item's set makes it non-storable; nothing here sets IsStorable
        // back to true. The same ids are then passed on to the stacked item.
        foreach (string objectiveId in objectiveIds)
        {
            if (this.objectiveIds.Contains(objectiveId))
            {
                IsStorable = false;
            }
        }

        if (placableItemObject.Exists())
        {
            placableItemObject.Lock(objectiveIds);
        }
    }

    public void SetDestroyable(bool ignoreStorable = false)
    {
        // Without ignoreStorable the item always becomes destroyable; with it, only non-storable
        // items do. The flag is only ever set to true here.
        if (!ignoreStorable || !IsStorable) { IsDestroyable = true; }
        if (placableItemObject.Exists())
        {
            placableItemObject.SetDestroyable(ignoreStorable);
        }
    }

    public void FillObjects(List<ItemObjectSettings> itemObjects)
    {
        // Adds this item's settings and those of the directly stacked item only, without going
        // deeper; duplicates stay in the list.
        itemObjects.Add(ItemObjectSettings);

        if (placableItemObject.Exists())
        {
            itemObjects.Add(placableItemObject.ItemObjectSettings);
        }
    }

    public void HandleRatingsData()
    {
        // Needs an active interior with a current quest. Liked objectives use the like effect and
        // message id, and disliked ones use the dislike effect and message id.
        RatingsData ratingsData = WorldMapManager.Instance.ActiveInterior.CurrentQuest.RatingsData;
        HandleRatingObjectivesData(ratingsData.LikedRatingObjectives, "NEW_LIKE_RATING_DISCOVERED", LikeParticle);
        HandleRatingObjectivesData(ratingsData.DislikedRatingObjectives, "NEW_DISLIKE_RATING_DISCOVERED", DislikeParticle);
    }

    public void HandleRatingObjectivesData(List<RatingObjective> list, String messageId, ParticleSystem particle)
    {
        // A match moves the shared particle to this item and restarts it, so a later match on
        // another item moves it away from this one.
        bool isMatch = list.FindAll(o => o.IsMatch(ItemObjectSettings)).IsFilled();
        if (isMatch)
        {
            particle.Clear(true);
            particle.transform.position = transform.position;
            particle.Play(true);
        }

        // Notifications go to the objectives selected by NewlyDiscovered, regardless of whether
        // this item matched.
        list.HandleAction(o => o.NewlyDiscovered, (o) => { UIManager.Instance.Get<NotificationMessageBar>().SetMessage(messageId, o.FormattedObjectiveString); });
    }

    #endregion

    #region Destory
    public override void Destroy()
    {
        // The stacked item is destroyed before this one.
        if (placableItemObject.Exists())
        {
            placableItemObject.Destroy();
        }

        base.Destroy();
    }
    #endregion

    #region Store
    public void Store()
    {
        // The settings record this item before it and its stacked item are destroyed; only this
        // item is passed to StoreObject.
        ItemObjectSettings.StoreObject(this);
        Destroy();
    }
    #endregion
}
