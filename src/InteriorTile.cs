/*
 * Models one grid cell of an interior as up to four stacked layer objects (ground, tile, wall,
 * ceiling). The tile and wall objects can each carry one more object through their
 * PlacableItemObject link. A constructor builds a fresh holder transform and fills the layers from
 * the cell's saved data or from the level template, either directly or as a coroutine on a preview
 * UI. Changes made through the layer setters go through UpdateObject. It mirrors the object's data
 * into this cell's Data table, adds or removes the cell in the shared occupiedInteriorTiles table
 * under its "row,column" key, and requests a world map save. The editing calls (set, unset,
 * remove, store, rotate, validate) address objects by Layers value.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class InteriorTile : RENVEVIAClass {
	/// <summary>
	/// The two Placable layers have no field of their own; they name the object held in the tile or
	/// wall object's PlacableItemObject, so GetItemObject, SetItemObject and the rest resolve them
	/// through that base object.
	/// </summary>
	public enum Layers {
		GroundObject,
		TileObject,
		PlacableTileObject,
		WallObject,
		PlacableWallObject,
		CeilingObject
	}

	/// <summary>
	/// Backing fields for the four layer slots; the first constructor fills them through the public
	/// setters, the second assigns them directly from its creation callbacks.
	/// </summary>
	private ItemObject groundObject;
	private ItemObject tileObject;
	private ItemObject wallObject;
	private ItemObject ceilingObject;

	/// <summary>
	/// Per-cell save table with ground, tile, wall and ceiling entries, created lazily by the Data
	/// getter.
	/// </summary>
	private Hashtable data;
	private Transform objectHolder;
	private bool isAccessible;
	/// <summary>
	/// Directions of adjoining walls, assigned from outside; wall rotation passes it on, and
	/// HasNeighbourWalls uses it in IsValid.
	/// </summary>
	private List<EntityObject.Directions> neighbourWallDirections;
	private int row;
	private int column;
	
	/// <summary>
	/// Both constructors replace this initial instance with the caller's table, so entries written
	/// here are seen by every tile holding that same table.
	/// </summary>
	private Hashtable occupiedInteriorTiles = new Hashtable();

	/// <summary>
	/// Builds a cell synchronously. Saved data is looked up only when hasData is set, and if the
	/// cell has no entry no objects are created at all. The creation callbacks go through the
	/// public setters, so each created object runs UpdateObject, rewriting the shared table and
	/// requesting a save.
	/// </summary>
	public InteriorTile(Transform objectHolder, string parentType, int row, int column, TemplateLevelTile templateLevelTile, TemplateTile templateTile, bool hasData, Hashtable occupiedInteriorTiles) {
		this.row = row;
		this.column = column;
		this.occupiedInteriorTiles = occupiedInteriorTiles;

		// When the template tile is not free, IsValid rejects every placement on this cell.
		isAccessible = templateTile.IsFree;

		// The new holder is passed to the object creation calls below, so it has to exist first.
		this.objectHolder = CreateObjectHolder(objectHolder, parentType);

		if (hasData) {
			Hashtable interiorTileData = occupiedInteriorTiles.GetHashtable(DataId);
			if (interiorTileData.Exists()) {
				// Fills Data before any setter runs, so layers that are not created keep their
				// saved entries while each setter overwrites its own key.
				HandleGameData(interiorTileData, row, column);
				templateLevelTile.CreateObjectsFromData(
					i => GroundObject = i,
					i => TileObject = i,
					i => WallObject = i,
					i => CeilingObject = i,
					this.objectHolder,
					row,
					column,
					interiorTileData
				);
			}
		} else {
			templateLevelTile.CreateObjectsFromTemplate(i => GroundObject = i, i => TileObject = i, i => WallObject = i, i => CeilingObject = i, this.objectHolder, row, column);
		}
	}
	/// <summary>
	/// Builds a cell for a preview: creation runs as a coroutine on previewUI, so the layer fields
	/// stay unset until the coroutine invokes the callbacks. The callbacks write the backing fields
	/// directly and bypass UpdateObject, so loading a preview neither changes the shared table nor
	/// requests a save.
	/// </summary>
	public InteriorTile(Transform objectHolder, string parentType, int row, int column, TemplateLevelTile templateLevelTile, TemplateTile templateTile, UIObject previewUI, bool hasData, Hashtable occupiedInteriorTiles) {
		this.row = row;
		this.column = column;
		this.occupiedInteriorTiles = occupiedInteriorTiles;

		Transform objectHolderTransform = CreateObjectHolder(objectHolder, parentType);

		if (hasData) {
			Hashtable interiorTileData = occupiedInteriorTiles.GetHashtable(DataId);
			if (interiorTileData.Exists()) {
				HandleGameData(interiorTileData, row, column);
				previewUI.StartCoroutine(
					templateLevelTile.CreateObjectsFromDataAsync(
						i => groundObject = i,
						i => tileObject = i,
						i => wallObject = i,
						i => ceilingObject = i,
						objectHolderTransform,
						row,
						column,
						interiorTileData,
						previewUI
					)
				);
			}
		} else {
			previewUI.StartCoroutine(
				templateLevelTile.CreateObjectsFromTemplateAsync(
					i => groundObject = i,
					i => tileObject = i,
					i => wallObject = i,
					i => ceilingObject = i,
					objectHolderTransform,
					row,
					column,
					previewUI
				)
			);
		}		
	}

	/// <summary>
	/// Write-only setters; each routes through UpdateObject with the matching surface layer type,
	/// whose lower-cased name becomes the Data key.
	/// </summary>
	public ItemObject GroundObject {
		set { UpdateObject(value, ref groundObject, ItemObjectSettings.SurfaceLayerTypes.Ground); }
	}
	public ItemObject TileObject {
		set { UpdateObject(value, ref tileObject, ItemObjectSettings.SurfaceLayerTypes.Tile); }
	}
	public ItemObject WallObject {
		set { UpdateObject(value, ref wallObject, ItemObjectSettings.SurfaceLayerTypes.Wall); }
	}
	public ItemObject CeilingObject {
		set { UpdateObject(value, ref ceilingObject, ItemObjectSettings.SurfaceLayerTypes.Ceiling); }
	}

	/// <summary>
	/// Recreated with all four keys mapped to null whenever the table is null or empty, so a cell
	/// whose layers were all cleared starts again from a full key set.
	/// </summary>
	public Hashtable Data {
		get {
			if (data.IsNullOrEmpty()) {
				data = new Hashtable();
				data.Set("ground", null);
				data.Set("tile", null);
				data.Set("wall", null);
				data.Set("ceiling", null);
			}
			return data;
		}
	}

	/// <summary>
	/// Copies the four layer sub-tables out of the saved cell entry into Data; a null or empty
	/// entry leaves Data unchanged.
	/// </summary>
	public void HandleGameData(Hashtable interiorTileData, int row, int column) {
		if (interiorTileData.IsNullOrEmpty()) {
			return;
		}
		Data.Set("ground", interiorTileData.GetHashtable("ground"));
		Data.Set("tile", interiorTileData.GetHashtable("tile"));
		Data.Set("wall", interiorTileData.GetHashtable("wall"));
		Data.Set("ceiling", interiorTileData.GetHashtable("ceiling"));
	}
	
	/// <summary>
	/// Write path for the four layers. Example: setting the tile layer of the cell at row 2, column
	/// 5 stores the object's Data under "tile". If any layer is still occupied, the cell's Data is
	/// put into the shared table under "2,5"; otherwise the "2,5" entry is removed. A world map
	/// save is then requested. Clearing a layer removes its key rather than storing null.
	/// </summary>
	public void UpdateObject(ItemObject value, ref ItemObject itemObject, ItemObjectSettings.SurfaceLayerTypes surfaceLayerType) {
		itemObject = value;

		// The enum names lower-cased give "ground", "tile", "wall" and "ceiling", matching the
		// keys used by the Data getter and HandleGameData.
		string surfaceLayerTypeString = surfaceLayerType.ToString().ToLower();
		if (itemObject.Exists()) {			
			Data.Set(surfaceLayerTypeString, itemObject.Data);
		} else {
			Data.SafelyRemove(surfaceLayerTypeString);
		}

		// HasObject reads the fields, so it already sees the value assigned above.
		if (HasObject) {
			occupiedInteriorTiles.Set(DataId, Data);
		} else {
			occupiedInteriorTiles.SafelyRemove(DataId);
		}

		GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
	}

	public Transform ObjectHolder {
		get { return objectHolder; }
	}
	public bool IsAccessible {
		get { return isAccessible; }
	}
	public List<EntityObject.Directions> NeighbourWallDirections {
		get { return neighbourWallDirections; }
		set { neighbourWallDirections = value; }
	}
	public bool HasNeighbourWalls {
		get { return neighbourWallDirections.IsFilled(); }
	}

	public int Row {
		get { return row; }
	}
	public int Column {
		get { return column; }
	}

	/// <summary>
	/// Key of this cell in occupiedInteriorTiles; row 3, column 7 gives "3,7".
	/// </summary>
	public string DataId {
		get { return string.Format("{0},{1}", row, column); }
	}
	/// <summary>
	/// Column maps to x and row to z, so row 3, column 7 sits at (7, 0, 3).
	/// </summary>
	public Vector3 Position {
		get { return new Vector3(column, 0f, row); }
	}

	public bool HasObject {
		get { return groundObject.Exists() || tileObject.Exists() || wallObject.Exists() || ceilingObject.Exists(); }
	}
	/// <summary>
	/// Lists the present layers in enum order, and lists a placable layer only right after its
	/// base. Example: a tile carrying a placable, plus a wall, yields TileObject,
	/// PlacableTileObject, WallObject.
	/// </summary>
	public List<Layers> AvailableLayers {
		get {
			List<Layers> availableLayers = new List<Layers>();
			if (groundObject.Exists()) {
				availableLayers.Add(Layers.GroundObject);
			}
			if (tileObject.Exists()) {
				availableLayers.Add(Layers.TileObject);
				if (tileObject.PlacableItemObject.Exists()) {
					availableLayers.Add(Layers.PlacableTileObject);
				}
			}
			if (wallObject.Exists()) {
				availableLayers.Add(Layers.WallObject);
				if (wallObject.PlacableItemObject.Exists()) {
					availableLayers.Add(Layers.PlacableWallObject);
				}
			}
			if (ceilingObject.Exists()) {
				availableLayers.Add(Layers.CeilingObject);
			}
			return availableLayers;
		}
	}

	/// <summary>
	/// Destroys any holder for this row and column already found under the parent type's objects,
	/// so rebuilding a cell leaves a single holder. It then creates a new holder under targetParent
	/// and resets its local transform.
	/// </summary>
	private Transform CreateObjectHolder(Transform targetParent, string parentType) {
		GameObject holderObject = GameObject.Find(string.Format("{0}Objects/[InteriorTileObject][{1}_{2}]", parentType, row, column));
		if (holderObject.Exists()) {
			UnityEngine.Object.DestroyImmediate(holderObject);
		}
		Transform holder = new GameObject(string.Format("[InteriorTileObject][{0}_{1}]", row, column)).transform;
		holder.parent = targetParent;
		holder.ResetLocal();
		return holder;
	}

	public void Select() {
	}
	/// <summary>
	/// With the default argument, deselecting asks the interior view to confirm its current object;
	/// passing false skips that.
	/// </summary>
	public void Deselect(bool confirmSelection = true) {
		if (confirmSelection) {
			ConfirmSelection();
		}
	}
	public void ConfirmSelection() {
		UIManager.Instance.HandleAction<InteriorView>(i => i.ConfirmCurrentObject());
	}

	public void UpdatePositions() {
		if (groundObject.Exists()) {
			groundObject.UpdatePosition();
		}
		if (tileObject.Exists()) {
			tileObject.UpdatePosition();
		}
		if (wallObject.Exists()) {
			wallObject.UpdatePosition();
		}
		if (ceilingObject.Exists()) {
			ceilingObject.UpdatePosition();
		}
	}
	/// <summary>
	/// Same traversal as UpdatePositions, but hands the active object to each layer's
	/// UpdatePosition.
	/// </summary>
	public void ResetPosition(ItemObject activeInteriorTileObject) {
		if (groundObject.Exists()) {
			groundObject.UpdatePosition(activeInteriorTileObject:activeInteriorTileObject);
		}
		if (tileObject.Exists()) {
			tileObject.UpdatePosition(activeInteriorTileObject:activeInteriorTileObject);
		}
		if (wallObject.Exists()) {
			wallObject.UpdatePosition(activeInteriorTileObject:activeInteriorTileObject);
		}
		if (ceilingObject.Exists()) {
			ceilingObject.UpdatePosition(activeInteriorTileObject:activeInteriorTileObject);
		}
	}

	/// <summary>
	/// Returns null when the layer is empty; the placable layers also return null when their base
	/// tile or wall is missing.
	/// </summary>
	public ItemObject GetItemObject(Layers selectedLayer) {
		switch (selectedLayer) {
			case Layers.GroundObject:
				if (groundObject.Exists()) {
					return groundObject;
				}
				break;
			case Layers.TileObject:
				if (tileObject.Exists()) {
					return tileObject;
				}
				break;
			case Layers.PlacableTileObject:
				if (tileObject.Exists() && tileObject.PlacableItemObject.Exists()) {
					return tileObject.PlacableItemObject;
				}
				break;
			case Layers.WallObject:
				if (wallObject.Exists()) {
					return wallObject;
				}
				break;
			case Layers.PlacableWallObject:
				if (wallObject.Exists() && wallObject.PlacableItemObject.Exists()) {
					return wallObject.PlacableItemObject;
				}
				break;
			case Layers.CeilingObject:
				if (ceilingObject.Exists()) {
					return ceilingObject;
				}
				break;
		}
		return null;
	}
	/// <summary>
	/// Checks the layers in a fixed order and falls back to TileObject when nothing matches, so an
	/// unrecognised object is reported as the tile layer. The placable checks test the base first,
	/// since the placable is read through it.
	/// </summary>
	public Layers GetItemObjectLayer(ItemObject itemObject) {
		if (itemObject.Equals(groundObject)) {
			return Layers.GroundObject;
		} else if (itemObject.Equals(tileObject)) {
			return Layers.TileObject;
		} else if (tileObject.Exists() && itemObject.Equals(tileObject.PlacableItemObject)) {
			return Layers.PlacableTileObject;
		} else if (itemObject.Equals(wallObject)) {
			return Layers.WallObject;
		} else if (wallObject.Exists() && itemObject.Equals(wallObject.PlacableItemObject)) {
			return Layers.PlacableWallObject;
		} else if (itemObject.Equals(ceilingObject)) {
			return Layers.CeilingObject;
		}
		return Layers.TileObject;
	}
	/// <summary>
	/// Places an object into a layer, optionally reparenting it under this cell's holder first. On
	/// an occupied tile or wall slot, the surface flags decide the stacking; if neither pairing
	/// fits, nothing is assigned.
	/// </summary>
	public void SetItemObject(ItemObject itemObject, Layers itemObjectLayer, bool updateParent = false) {
		if (updateParent) {
			itemObject.transform.parent = objectHolder;
		}
		switch (itemObjectLayer) {
			case Layers.GroundObject:
				GroundObject = itemObject;
				break;
			case Layers.TileObject:
				if (tileObject.Exists()) {
					// A flat-surface newcomer goes underneath: the current object becomes its
					// placable, and the newcomer takes the slot through the setter.
					if (itemObject.IsFlatSurface && tileObject.IsPlacableOnFlatSurface) {
						itemObject.PlacableItemObject = tileObject;
						TileObject = itemObject;
					} else if (itemObject.IsPlacableOnFlatSurface && tileObject.IsFlatSurface) {
						// Otherwise the newcomer sits on top; only the base's PlacableItemObject
						// changes, and the TileObject setter is not called.
						tileObject.PlacableItemObject = itemObject;
					}
				} else {
					TileObject = itemObject;
				}
				break;
			case Layers.PlacableTileObject:
				if (tileObject.Exists()) {
					tileObject.PlacableItemObject = itemObject;
				} else {
					TileObject = itemObject;
				}
				break;
			case Layers.WallObject:
				if (wallObject.Exists()) {
					if (itemObject.IsFlatSurface && wallObject.IsPlacableOnFlatSurface) {
						itemObject.PlacableItemObject = wallObject;
						WallObject = itemObject;
					} else if (itemObject.IsPlacableOnFlatSurface && wallObject.IsFlatSurface) {
						wallObject.PlacableItemObject = itemObject;
					}
				} else {
					WallObject = itemObject;
				}
				break;
			case Layers.PlacableWallObject:
				if (wallObject.Exists()) {
					wallObject.PlacableItemObject = itemObject;
				} else {
					WallObject = itemObject;
				}
				break;
			case Layers.CeilingObject:
				CeilingObject = itemObject;
				break;
		}
	}
	/// <summary>
	/// Removing a base promotes its placable into the slot, or clears the slot if there is none;
	/// removing a placable only clears the base's link.
	/// </summary>
	public void UnsetItemObject(Layers itemObjectLayer) {
		switch (itemObjectLayer) {
			case Layers.GroundObject:
				GroundObject = null;
				break;
			case Layers.TileObject:
				TileObject = tileObject.Exists() ? tileObject.PlacableItemObject : null;
				break;
			case Layers.PlacableTileObject:
				if (tileObject.Exists()) {
					tileObject.PlacableItemObject = null;
				}
				break;
			case Layers.WallObject:
				WallObject = wallObject.Exists() ? wallObject.PlacableItemObject : null;
				break;
			case Layers.PlacableWallObject:
				if (wallObject.Exists()) {
					wallObject.PlacableItemObject = null;
				}
				break;
			case Layers.CeilingObject:
				CeilingObject = null;
				break;
		}
	}
	public void RotateTileObject(Layers selectedLayer) {
		switch (selectedLayer) {
			case Layers.GroundObject:
				if (groundObject.Exists()) {
					groundObject.Rotate();
				}
				break;
			case Layers.TileObject:
				if (tileObject.Exists()) {
					tileObject.Rotate();
				}
				break;
			case Layers.PlacableTileObject:
				if (tileObject.Exists() && tileObject.PlacableItemObject.Exists()) {
					tileObject.PlacableItemObject.Rotate();
				}
				break;
			case Layers.WallObject:
			// Selecting either wall layer rotates the wall and its placable together, both using
			// the neighbouring wall directions.
			case Layers.PlacableWallObject:
				if (wallObject.Exists()) {
					wallObject.Rotate(neighbourWallDirections);
					if (wallObject.PlacableItemObject.Exists()) {
						wallObject.PlacableItemObject.Rotate(neighbourWallDirections);
					}
				}
				break;
			case Layers.CeilingObject:
				if (ceilingObject.Exists()) {
					ceilingObject.Rotate();
				}
				break;
		}
	}

	/// <summary>
	/// The object is fetched before unsetting, because unsetting changes what the layer resolves
	/// to. For a base with a placable, the placable is assigned to the slot and detached from the
	/// removed object before Destroy. The positions of the remaining objects are then refreshed.
	/// </summary>
	public void RemoveTileObject(Layers selectedLayer) {
		ItemObject itemObject = GetItemObject(selectedLayer);
		UnsetItemObject(selectedLayer);

		if (itemObject.Exists()) {
			if (itemObject.PlacableItemObject.Exists()) {
				switch (selectedLayer) {
					case Layers.TileObject:
						TileObject = itemObject.PlacableItemObject;
						itemObject.PlacableItemObject = null;
						break;
					case Layers.WallObject:
						WallObject = itemObject.PlacableItemObject;
						itemObject.PlacableItemObject = null;
						break;
				}
				UpdatePositions();
			}
			itemObject.Destroy();
		}
	}
	/// <summary>
	/// Same sequence as RemoveTileObject, ending in Store instead of Destroy.
	/// </summary>
	public void StoreTileObject(Layers selectedLayer) {
		ItemObject itemObject = GetItemObject(selectedLayer);
		UnsetItemObject(selectedLayer);
		
		if (itemObject.Exists()) {
			if (itemObject.PlacableItemObject.Exists()) {
				switch (selectedLayer) {
					case Layers.TileObject:
						TileObject = itemObject.PlacableItemObject;
						itemObject.PlacableItemObject = null;
						break;
					case Layers.WallObject:
						WallObject = itemObject.PlacableItemObject;
						itemObject.PlacableItemObject = null;
						break;
				}
				UpdatePositions();
			}
			itemObject.Store();
		}
	}
	/// <summary>
	/// Applies the lock only to the four layer fields that are present.
	/// </summary>
	public void LockTileObject(HashSet<string> objectiveIds) {
		if (groundObject.Exists()) {
			groundObject.Lock(objectiveIds);
		}
		if (tileObject.Exists()) {
			tileObject.Lock(objectiveIds);
		}
		if (wallObject.Exists()) {
			wallObject.Lock(objectiveIds);
		}
		if (ceilingObject.Exists()) {
			ceilingObject.Lock(objectiveIds);
		}
	}
	/// <summary>
	/// Forwards ignoreStorable unchanged to each present layer object.
	/// </summary>
	public void SetTileObjectDestroyable(bool ignoreStorable = false) {
		if (groundObject.Exists()) {
			groundObject.SetDestroyable(ignoreStorable);
		}
		if (tileObject.Exists()) {
			tileObject.SetDestroyable(ignoreStorable);
		}
		if (wallObject.Exists()) {
			wallObject.SetDestroyable(ignoreStorable);
		}
		if (ceilingObject.Exists()) {
			ceilingObject.SetDestroyable(ignoreStorable);
		}
	}

	/// <summary>
	/// Passes the list to each present layer object in ground, tile, wall, ceiling order.
	/// </summary>
	public void FillObjects(List<ItemObjectSettings> itemObjects) {
		if (groundObject.Exists()) {
			groundObject.FillObjects(itemObjects);
		}
		if (tileObject.Exists()) {
			tileObject.FillObjects(itemObjects);
		}
		if (wallObject.Exists()) {
			wallObject.FillObjects(itemObjects);
		}
		if (ceilingObject.Exists()) {
			ceilingObject.FillObjects(itemObjects);
		}
	}

	/// <summary>
	/// Rules in order: an inaccessible cell accepts nothing, and an empty cell accepts anything
	/// that passes the wall-neighbour check. An occupied cell then compares the item with the
	/// object already in the chosen layer.
	/// </summary>
	public bool IsValid(ItemObject itemObject, Layers currentLayer) {
		if (!isAccessible) {
			return false;
		}

		bool hasObject = HasObject;
		// Only GridObject items on the WallObject or PlacableWallObject layer need neighbour
		// walls; every other combination passes this check.
		bool hasMatchingSurface = itemObject.ItemObjectSettings.SurfaceObjectType.Equals(ItemObjectSettings.SurfaceObjectTypes.GridObject) && (currentLayer.Equals(Layers.WallObject) || currentLayer.Equals(Layers.PlacableWallObject)) ? HasNeighbourWalls : true;
		if (!hasObject) {
			return hasMatchingSurface;
		}

		// If the chosen layer is empty, a placable layer is valid unless its base exists without a
		// flat surface, so a missing base also passes.
		ItemObject parentItemObject = GetItemObject(currentLayer);
		if (parentItemObject.IsNullOrEmpty()) {
			if (currentLayer.Equals(Layers.PlacableTileObject) || currentLayer.Equals(Layers.PlacableWallObject)) {
				ItemObject supportingItemObject = GetItemObject(currentLayer.Equals(Layers.PlacableTileObject) ? Layers.TileObject : Layers.WallObject);
				return supportingItemObject.Exists() && !supportingItemObject.IsFlatSurface ? false : true;
			}
			return hasMatchingSurface;
		}
		// Re-placing the object already in the layer is allowed. Otherwise the item may slide
		// under a placable-capable occupant, or sit on a flat occupant whose placable slot is
		// free, mirroring the stacking in SetItemObject.
		if (itemObject.Equals(parentItemObject)) {
			return true;
		} else if (itemObject.IsFlatSurface && parentItemObject.IsPlacableOnFlatSurface) {
			return true;
		} else if (itemObject.IsPlacableOnFlatSurface && parentItemObject.IsFlatSurface && parentItemObject.PlacableItemObject.IsNullOrEmpty()) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Destroys each present layer object; the holder transform and the shared-table entry are left
	/// unchanged.
	/// </summary>
	public void Destroy(bool isPreview = false) {
		if (groundObject.Exists()) {
			groundObject.Destroy();
		}
		if (tileObject.Exists()) {
			tileObject.Destroy();
		}
		if (wallObject.Exists()) {
			wallObject.Destroy();
		}
		if (ceilingObject.Exists()) {
			ceilingObject.Destroy();
		}
	}
}
