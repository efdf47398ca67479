/*
 * Keeps one quest-driven room: a level template, an ordered quest list picked by a progress index,
 * and saved state in three lazily built Hashtables (Data, LevelData, ObjectData). Build or
 * BuildAsync first makes a fresh object holder and lets the template build its geometry, then
 * fills a grid of InteriorTile objects whose stored row index is flipped against the row the
 * callers use. Selection and the placement indicator work on that grid and convert incoming rows
 * the same way. When this interior is the world map's active one, lock, destroyable and fill
 * operations act on the live tiles; otherwise they rewrite the nested item hashtables in
 * ObjectData and request a world map save.
 */
using UnityEngine;
using RENVEVIA;
using System.Collections;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// Interior.
/// </summary>
[Serializable]																																																													public class Interior : RENVEVIAClass
{			
	#region Private Variables
	
	/// <summary>
	/// Supplies the tile data, row and column counts, geometry building and saved template data;
	/// the copy constructor clones it with Object.Instantiate, so each copy owns its own instance.
	/// </summary>
	[HideInInspector]
	[Tooltip("The interior template level")]
	[SerializeField]
	private InteriorTemplateLevel levelTemplate = null;
	
	[Tooltip("Is the interior template enabled")]
	[HideInInspector]
	[SerializeField]
    private bool isEnabled = true;

	[HideInInspector]
	[SerializeField]																															[Tooltip("The identifier of the interior")]																					private string id = string.Empty;

	/// <summary>
	/// Ordered quest list; questProgress picks the current entry, and every quest-related member
	/// goes through CurrentQuest or CurrentInteriorQuest.
	/// </summary>
	[Tooltip("The quests of the interior")]
	[SerializeField]
	[HideInInspector]
	private InteriorQuestDropDownList quests = new InteriorQuestDropDownList();

    /// <summary>
    /// Index into quests.List; when it is not below the list count, both current-quest properties
    /// return null.
    /// </summary>
    [NonSerialized]
	private int questProgress = 0;
    /// <summary>
    /// Mirrored into Data under "times_completed" by the TimesCompleted setter, not by direct
    /// writes.
    /// </summary>
    [NonSerialized]
	private int timesCompleted = 0;

	[NonSerialized]
	private bool isPlayable = false;

    /// <summary>
    /// Counts how often Copy was called on this instance; the copies themselves start at zero.
    /// </summary>
    [NonSerialized]
	private int timesPickedRandom = 0;
    [NonSerialized]
    private WorldMapStructurePlot structurePlot = null;

	/// <summary>
	/// These three tables are created on first access by their properties; a table that exists but
	/// is empty is rebuilt too, because the checks use IsNullOrEmpty.
	/// </summary>
	private Hashtable data = null;
	private Hashtable levelData = null;
	private Hashtable objectData = null;

	/// <summary>
	/// Grid sized Rows by Columns. Array row r holds the tile built with row UpperBound - r, so
	/// callers pass that flipped row and the methods convert it back.
	/// </summary>
	private InteriorTile[,] tiles = null;
	/// <summary>
	/// Currently selected tile, or null; SelectTile only ever stores accessible tiles here.
	/// </summary>
	private InteriorTile activeTile = null;

	private Transform objectHolder = null;
	/// <summary>
	/// Created only by Build; UpdateTileIndicator and SelectTile move and toggle it.
	/// </summary>
	private InteriorTileIndicatorObject indicator = null;

	/// <summary>
	/// Cache filled on first use by TemplateItemObjects and returned as is once it holds any entry.
	/// </summary>
	private List<TemplateItemObject> templateItemObjects = new List<TemplateItemObject>();																						
	#endregion

	/// <summary>
	/// Initializes a new instance of the <see cref="Interior"/> class.
	/// </summary>
	public Interior()
	{
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="Interior"/> class.
	/// </summary>
	/// <param name="interiorToCopy">Interior to copy.</param>
	public Interior(Interior interiorToCopy)
	{
		// Cloning the template lets HandleGameData and Destroy on the copy act on its own
		// instance, apart from the source's.
		levelTemplate = Object.Instantiate(interiorToCopy.LevelTemplate);
		id = interiorToCopy.Id;
		isEnabled = interiorToCopy.IsEnabled;
		
		// Only the serialized setup is copied; progress, completion count, playable flag and all
		// three data tables start at their defaults in the copy.
		quests = new InteriorQuestDropDownList(interiorToCopy.Quests);
    }
	
	#region Public Properties
	
	public InteriorTemplateLevel LevelTemplate
	{
		get { return levelTemplate; }
	}
	
	public bool IsEnabled
	{
		get { return isEnabled; }
	}
	
	public string Id
	{
		get { return id; }
	}
	
	public InteriorQuestDropDownList Quests
	{
		get { return quests; }
	}

	/// <summary>
	/// The setter writes the value into Data and requests a world map save, so HandleGameData,
	/// which assigns through it, also triggers a save while loading.
	/// </summary>
	public int TimesCompleted
    {
		get { return timesCompleted; }
		set
        {
			timesCompleted = value;
			Data.Set("times_completed", timesCompleted);
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0f);
		}
	}

	/// <summary>
	/// The setter stores the current LevelData table in Data under "level_data" before requesting a
	/// save. HandleGameData skips all level restore unless this is already true.
	/// </summary>
	public bool IsPlayable
    {
		get { return isPlayable; }
		set
        {
			isPlayable = value;
			Data.Set("level_data", LevelData);
			GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
		}
	}
	
	public int TimesPickedRandom
    {
		get { return timesPickedRandom; }
		set { timesPickedRandom = value; }
	}
	
	public WorldMapStructurePlot StructurePlot
    {
		get { return structurePlot; }
		set { structurePlot = value; }
    }
	
	/// <summary>
	/// Rebuilt with "times_completed" set to 0 whenever the table is null or empty.
	/// </summary>
	public Hashtable Data
	{
		get
		{
			if (data.IsNullOrEmpty())
			{
				data = new Hashtable();
				
				// Build the gameData
				data.Set("times_completed", 0);
			}
			
        	return data;
		}
	}

	public Hashtable LevelData
	{
		get
		{
			// The quest, template and object entries are added only when a current quest exists;
			// otherwise an empty table comes back and is rebuilt on the next access.
			if (levelData.IsNullOrEmpty())
			{
				levelData = new Hashtable();

				if (CurrentQuest.Exists())
				{
					levelData.Set("quest_data", CurrentQuest.Data);
					levelData.Set("template_data", levelTemplate.Data);
					levelData.Set("object_data", ObjectData);
				}
			}

			return levelData;
		}
	}

	public Hashtable ObjectData
	{
		get
		{
			// Seeding the "has_object_data" flag makes the table non-empty, so it is never rebuilt
			// after the first access and its Count is at least 1.
			if (objectData.IsNullOrEmpty())
			{
				objectData = new Hashtable();
				objectData.Set("has_object_data", false);
			}

			return objectData;
		}
	}

	/// <summary>
	/// True when any entry besides the flag exists or the flag is set. Example: a fresh table
	/// {has_object_data:false} has Count 1, so the result is false; after Build sets the flag, or
	/// HandleGameData merges saved entries in, it is true.
	/// </summary>
	public bool HasObjectData
	{
		get { return ObjectData.Count > 1 || ObjectData.Get("has_object_data").ToBool(); }
	}

	#endregion
	
	#region Public Functions

	/// <summary>
	/// Restores in a fixed order: the completion count, then, only when playable, the quest's saved
	/// data, then the template data and object entries. The last two are skipped while the quest is
	/// still New.
	/// </summary>
	public void HandleGameData(Hashtable interiorData)
    {
		if (interiorData.IsNullOrEmpty())
        {
			RENVEVIATools.LogError("[Interior] HandleGameData: GameData with id={0} not found", false, new object[] { id });
			return;
		}

		TimesCompleted = interiorData.Get("times_completed").ToInt();

		// Non-playable interiors keep only their completion count from saved data.
		if (!isPlayable)
        {
			return;
		}

		Hashtable levelData = interiorData.GetHashtable("level_data");

		if (levelData.IsNullOrEmpty())
		{
			RENVEVIATools.LogError("[Interior] HandleGameData: LevelData with id={0} not found", false, new object[] { id });
			return;
		}

		Quest quest = CurrentQuest;

		if (quest.IsNullOrEmpty())
		{
			return;
		}

		quest.HandleGameData(levelData.GetHashtable("quest_data"), this);

		// A quest still in the New state after its restore leaves the template and the object data
		// untouched.
		if (quest.QuestState.Equals(Quest.QuestStates.New))
		{
			return;
		}

		levelTemplate.HandleGameData(levelData.GetHashtable("template_data"));

		Hashtable objectData = levelData.GetHashtable("object_data");

		// Saved entries are merged into ObjectData key by key, so entries missing from the saved
		// table keep their current values.
		foreach (DictionaryEntry gameData in objectData)
        {
			ObjectData.Set(gameData.Key, gameData.Value);
		}
	}

	/// <summary>
	/// False when there is no current quest; addedDays is passed through to the quest's own check.
	/// </summary>
	public bool IsAvailable(int addedDays = 0)
	{
		Quest quest = CurrentQuest;

		return quest.Exists() && quest.IsAvailable(addedDays);
	}

	public InteriorQuest CurrentInteriorQuest
	{
		// Example: with two quests and questProgress 2 the count check fails and null is returned
		// instead of indexing past the end.
		get { return quests.List.Count > questProgress ? quests.List[questProgress] : null; }
	}

	public Quest CurrentQuest
	{
		get { return quests.List.Count > questProgress ? quests.List[questProgress].Quest : null; }
    }

	#endregion

	#region Interior Population

	public InteriorTile[,] Tiles
	{
		get { return tiles; }
	}

	public Transform ObjectHolder
	{
		get { return objectHolder; }
	}
	
	public List<TemplateItemObject> TemplateItemObjects
	{
		get
		{
			// A cache that is already filled skips the scan. When the scan adds nothing, the list
			// stays empty and the scan runs again on the next access.
			if (templateItemObjects.IsFilled())
			{
				return templateItemObjects;
			}
			
			if (levelTemplate.IsNullOrEmpty())
			{
				return null;
			}
			
			// Each template tile appends its own template objects to the shared cache list, row by
			// row over the inclusive array bounds.
			TemplateLevelTile[,] tileData = levelTemplate.TileData;
			
			for (int rowIndex = tileData.GetLowerBound(0); rowIndex <= tileData.GetUpperBound(0); rowIndex++)
            {
				for (int columnIndex = tileData.GetLowerBound(1); columnIndex <= tileData.GetUpperBound(1); columnIndex++)
                {
					tileData[rowIndex, columnIndex].AddTemplateObjects(templateItemObjects);
				}
			}
			
			return templateItemObjects;
		}
	}

	#endregion

	/// <summary>
	/// Update the current quest.
	/// </summary>
	public void UpdateCurrentQuest()
    {
		// Without a current quest nothing is updated.
		if (CurrentQuest.Exists())
        {
			CurrentQuest.UpdateQuest(this);
		}
	}
	
	/// <summary>
	/// Build the interior.
	/// </summary>
	public void Build()
	{
		// Order matters: the holder must exist before the template builds into it and before the
		// indicator and tiles are parented to it.
		objectHolder = CreateObjectHolder(WorldMapManager.Instance.InteriorTransform);
		
		levelTemplate.BuildInterior(objectHolder);
		
		indicator = Resources.Load<InteriorTileIndicatorObject>("Prefabs/Objects/InteriorTileIndicator").InstantiateObject(objectHolder);
		indicator.Initialize();
		
		// The grid takes the template's dimensions, because both template tile arrays are read
		// with the same indices below.
		tiles = new InteriorTile[levelTemplate.Rows, levelTemplate.Columns];
		// Read before the flag is set at the end, so the first build of an interior with no saved
		// objects passes false to every tile and later builds pass true.
		bool hasData = HasObjectData;
		
		for (int rowIndex = tiles.GetLowerBound(0); rowIndex <= tiles.GetUpperBound(0); rowIndex++)
		{
			for (int columnIndex = tiles.GetLowerBound(1); columnIndex <= tiles.GetUpperBound(1); columnIndex++)
			{
				// With 5 rows (upper bound 4), array row 0 gets tile row 4 and array row 4 gets
				// tile row 0; both template arrays are still read at the unflipped array index.
				tiles[rowIndex, columnIndex] = new InteriorTile(	objectHolder,
																	"Interior/Interior",
																	tiles.GetUpperBound(0) - rowIndex,
																	columnIndex,
																	levelTemplate.TileData[rowIndex, columnIndex],
																	levelTemplate.InteriorTemplate.TileData[rowIndex, columnIndex],
                                                                    hasData,
                                                                    ObjectData);
				
				// For accessible tiles, a side counts as a wall when the neighbour index is
				// outside the interior template grid or that neighbour is a wall. Up is array row
				// - 1, so array row 0 always gets Up.
				if (tiles[rowIndex, columnIndex].IsAccessible)
				{
					List<EntityObject.Directions> neighbourWallDirections = new List<EntityObject.Directions>();
					
					if (!levelTemplate.InteriorTemplate.TileData.IsValid(rowIndex - 1, columnIndex) || levelTemplate.InteriorTemplate.TileData[rowIndex - 1, columnIndex].IsWall)
					{
						neighbourWallDirections.Add(EntityObject.Directions.Up);
					}
					
					if (!levelTemplate.InteriorTemplate.TileData.IsValid(rowIndex + 1, columnIndex) || levelTemplate.InteriorTemplate.TileData[rowIndex + 1, columnIndex].IsWall)
					{
						neighbourWallDirections.Add(EntityObject.Directions.Down);
					}
					
					if (!levelTemplate.InteriorTemplate.TileData.IsValid(rowIndex, columnIndex - 1) || levelTemplate.InteriorTemplate.TileData[rowIndex, columnIndex - 1].IsWall)
					{
						neighbourWallDirections.Add(EntityObject.Directions.Left);
					}
					
					if (!levelTemplate.InteriorTemplate.TileData.IsValid(rowIndex, columnIndex + 1) || levelTemplate.InteriorTemplate.TileData[rowIndex, columnIndex + 1].IsWall)
					{
						neighbourWallDirections.Add(EntityObject.Directions.Right);
					}
					
					// The property is assigned only when at least one side was found; tiles with
					// open sides all around keep their default value.
					if (neighbourWallDirections.IsFilled())
					{
						tiles[rowIndex, columnIndex].NeighbourWallDirections = neighbourWallDirections;
					}
				}
			}
		}

		// Marks ObjectData as holding built state, so HasObjectData is true from now on and
		// FillObjects reads saved data for a non-active interior.
		ObjectData.Set("has_object_data", true);
    }
	
	/// <summary>
	/// Build the interior asynchronously.
	/// </summary>
	/// <param name="previewUI">The UI in which the interior will be built.</param>
	public IEnumerator BuildAsync(UIObject previewUI)
    {
		// Yields one frame before any work starts.
		yield return 0;
		
		// The preview holder uses its own path and names, so making it removes only an earlier
		// preview holder, never the main interior holder. The local variable leaves the
		// objectHolder field unchanged.
		Transform objectHolder = CreateObjectHolder(WorldMapManager.Instance.InteriorPreviewTransform, "InteriorPreview", "PreviewInteriorObjects");
		// The template's async build runs as a coroutine on previewUI, and the tiles are created
		// only after it finishes.
		yield return previewUI.StartCoroutine(levelTemplate.BuildInteriorAsync(objectHolder, previewUI));
		
		// Stops without creating tiles when the holder check reports it null or empty after the
		// template build.
		if (objectHolder.IsNullOrEmpty())
        {
			yield break;
		}
		
		// Reassigns the same tiles field that Build fills; no indicator and no neighbour wall
		// directions are set up in the preview.
		tiles = new InteriorTile[levelTemplate.Rows, levelTemplate.Columns];	
		
		bool hasData = HasObjectData;
		for (int rowIndex = tiles.GetLowerBound(0); rowIndex <= tiles.GetUpperBound(0); rowIndex++)
		{
			for (int columnIndex = tiles.GetLowerBound(1); columnIndex <= tiles.GetUpperBound(1); columnIndex++)
			{
				tiles[rowIndex, columnIndex] = new InteriorTile(	objectHolder,
																	"InteriorPreview/PreviewInterior",
																	tiles.GetUpperBound(0) - rowIndex,
																	columnIndex,
																	levelTemplate.TileData[rowIndex, columnIndex],
																	levelTemplate.InteriorTemplate.TileData[rowIndex, columnIndex],
                                                                    previewUI,
                                                                    hasData,
                                                                    ObjectData);
			}
		}
	}
	
	/// <summary>
	/// Creates the object holder.
	/// </summary>
	/// <returns>The object holder.</returns>
	private Transform CreateObjectHolder(Transform targetHolder, string parentName = "Interior", string objectHolderName = "InteriorObjects")
    {
		// Example: the defaults search "Interior/InteriorObjects". A match is destroyed
		// immediately rather than at frame end, so the old holder is gone before a new one with
		// the same name is created.
		GameObject objectHolderGameObject = GameObject.Find("{0}/{1}".FormatString(parentName, objectHolderName));
		
		if (objectHolderGameObject.Exists())
        {
			GameObject.DestroyImmediate(objectHolderGameObject);
		}
		
		Transform objectHolder = new GameObject(objectHolderName).transform;
		objectHolder.parent = targetHolder;
		objectHolder.ResetLocal();
		
		return objectHolder;
	}
	
	/// <summary>
	/// Update indicator.
	/// </summary>
	/// <param name="row">The row of the tile.</param>
	/// <param name="column">The column of the tile.</param>
	/// <param name="itemObject">The item object.</param>
	/// <param name="currentLayer">The current layer.</param>
	public InteriorTile UpdateTileIndicator(	int row,
												int column,
												ItemObject itemObject,
												InteriorTile.Layers currentLayer)
	{
		// The incoming row is flipped to an array index, while targetRow keeps the original for
		// the world z position. Example: 5 rows and row 1 give array row 3 and an indicator at
		// (column, 0, 1).
		int targetRow = row;
		row = tiles.GetUpperBound(0) - row;
		
		if (!tiles.IsValid(row, column))
		{
			return null;
		}
		
		// An inaccessible tile is treated like an out-of-range one: null is returned and the
		// indicator is left as it was.
		InteriorTile tile = tiles[row, column].IsAccessible ? tiles[row, column] : null;
		
		if (tile.IsNullOrEmpty())
		{
			return null;
		}

		indicator.transform.position = new Vector3(column, 0f, targetRow);

		if (!indicator.gameObject.activeSelf)
		{
			indicator.Enable();
		}
		
		bool isValid = tile.IsValid(itemObject, currentLayer);
		// Valid placement shows MoveAllowed when the item is moving and PlacementAllowed
		// otherwise; an invalid placement shows PlacementDenied.
		indicator.UpdateIndicator(isValid ? itemObject.IsMoving ? InteriorTileIndicatorObject.IndicationTypes.MoveAllowed : InteriorTileIndicatorObject.IndicationTypes.PlacementAllowed : InteriorTileIndicatorObject.IndicationTypes.PlacementDenied);

		return tile;
	}
	
	/// <summary>
	/// Selects the tile on given row and column.
	/// </summary>
	/// <param name="row">Row.</param>
	/// <param name="column">Column.</param>
	/// <param name="confirmSelection">If set to <c>true</c> confirm selection.</param>
	public InteriorTile SelectTile(int row, int column, bool confirmSelection = true)
	{
		int targetRow = row;
		// Same row flip as in UpdateTileIndicator; targetRow becomes the indicator's z position.
		row = tiles.GetUpperBound(0) - row;
		
		if (tiles.IsValid(row, column))
		{
			// Selecting the tile that is already active returns at once, without calling Deselect
			// or Select again.
			if (activeTile.Exists() && activeTile.Equals(tiles[row, column]))
			{
				return activeTile;
			}

			if (activeTile.Exists())
			{
				// The previous tile is deselected with the caller's confirmSelection flag before
				// the new tile is chosen.
				activeTile.Deselect(confirmSelection);
			}
			
			// An inaccessible target clears the selection and hides the indicator.
			activeTile = tiles[row, column].IsAccessible ? tiles[row, column] : null;
			
			if (activeTile.Exists())
			{
				activeTile.Select();
				
				indicator.transform.position = new Vector3(column, 0f, targetRow);
				indicator.Enable();
			}
			else
			{
				indicator.Disable();
			}
		}
        else
        {
			// An out-of-range target clears both the selection and the indicator.
			DeselectActiveTile();
		}
		
		return activeTile;
	}
	
	/// <summary>
	/// Deselect the active tile.
	/// </summary>
	public void DeselectActiveTile()
    {
		if (activeTile.Exists())
		{
			// Deselect is called with its default argument here, unlike SelectTile, which passes
			// confirmSelection.
			activeTile.Deselect();
			activeTile = null;
		}
		
		if (indicator.Exists() && indicator.gameObject.activeSelf)
        {
			indicator.Disable();
		}
	}


	#region Interior Tiles Logic
	
	/// <summary>
	/// Destroy the interior.
	/// </summary>
	/// <param name="isPreview">If set to <c>true</c> the interior is a preview.</param>
	public void Destroy(bool isPreview = false)
    {
		// The tiles are destroyed only when a grid was built; the template and the indicator are
		// then destroyed with the same preview flag.
		if (tiles.Exists())
        {
			for (int rowIndex = tiles.GetLowerBound(0); rowIndex <= tiles.GetUpperBound(0); rowIndex++)
			{
				for (int columnIndex = tiles.GetLowerBound(1); columnIndex <= tiles.GetUpperBound(1); columnIndex++)
				{
					tiles[rowIndex, columnIndex].Destroy(isPreview);
				}
			}
		}
		
		levelTemplate.Destroy(isPreview);
		
		if (indicator.Exists())
        {
			GameObject.DestroyImmediate(indicator.gameObject);
		}
    }
	
	/// <summary>
	/// Copy the interior and its settings.
	/// </summary>
	/// <returns>The copy.</returns>
	public Interior Copy()
    {
		// The counter is raised on this source instance before cloning; the copy does not take
		// over the count.
		timesPickedRandom++;
		return new Interior(this);
	}
	
	#endregion
	
	/// <summary>
	/// Feeds one event to every objective of the current quest, then refreshes the rating for Place
	/// and Remove events, the rewards, and the InteriorView mode buttons.
	/// </summary>
	public void UpdateObjectives(	Objective.ObjectiveTypes objectiveType,
									Objective.ObjectiveUpdateTypes updateType,
									ItemObjectSettings itemObjectSettings,
									int amount = 1,
									ItemObject itemObject = null)
	{
		Quest quest = CurrentQuest;
		
		if (quest.IsNullOrEmpty())
        {
			return;
		}

		foreach (Objective objective in quest.Objectives)
		{
			objective.UpdateObjective(objectiveType,
									  updateType,
									  itemObjectSettings,
									  amount,
									  itemObject);
		}

		// Only Place and Remove events change the rating.
		if (objectiveType.Equals(Objective.ObjectiveTypes.Place) || objectiveType.Equals(Objective.ObjectiveTypes.Remove))
        {
			CurrentQuest.RatingsData.UpdateRating(this, false, false, true);
		}
		
		quest.UpdateRewards(this);

		// The InteriorView buttons are refreshed after every call, whether or not any objective
		// changed.
		UIManager.Instance.HandleAction<InteriorView>(v => v.UpdateWorldMapModeButtons());
	}
	
	/// <summary>
	/// Locks all objects which are linked to the objectives which have no available progress left after the reward is given.
	/// </summary>
	public void LockObjects(Objective.ObjectiveStatuses objectiveStatus)
	{
		// Collects the objective ids with the given status, then locks live tiles when this is the
		// active interior and the saved item data otherwise.
		HashSet<string> objectiveIds = CurrentQuest.GetObjectiveIds(objectiveStatus);

		if (WorldMapManager.Instance.ActiveInterior.Exists() && WorldMapManager.Instance.ActiveInterior.Equals(this))
		{
			LockInteriorTileObjects(objectiveIds);
		}
        else
        {
			LockGameDataObjects(objectiveIds);
		}
	}
	
	/// <summary>
	/// Locks all interior tile objects which are linked to the objectives which have no available progress left after the reward is given.
	/// </summary>
	/// <param name="objectiveIds">Objective identifiers.</param>
	private void LockInteriorTileObjects(HashSet<string> objectiveIds)
	{
		for (int rowIndex = tiles.GetLowerBound(0); rowIndex <= tiles.GetUpperBound(0); rowIndex++)
		{
			for (int columnIndex = tiles.GetLowerBound(1); columnIndex <= tiles.GetUpperBound(1); columnIndex++)
			{
				// Each tile locks its own object against the id set; the view is refreshed once
				// after the whole grid.
				tiles[rowIndex, columnIndex].LockTileObject(objectiveIds);
            }
		}
		
		UIManager.Instance.HandleAction<InteriorView>(v => v.UpdateUI());
	}
	
	/// <summary>
	/// Locks all game data which are linked to the objectives which have no available progress left after the reward is given.
	/// </summary>
	/// <param name="objectiveIds">Objective identifiers.</param>
	private void LockGameDataObjects(HashSet<string> objectiveIds)
	{
		// The loop runs over a clone because it writes back into ObjectData, and changing a
		// Hashtable while it is being enumerated throws. Boolean values such as the
		// "has_object_data" flag are skipped.
		foreach (DictionaryEntry rowData in ObjectData.Clone() as Hashtable)
		{
			if (rowData.Value.IsNullOrEmpty() || rowData.Value is bool)
            {
				continue;
			}
			
			Hashtable cloneTileData = rowData.Value.ToHashtable().Clone() as Hashtable;
			
			if (cloneTileData.IsNullOrEmpty())
			{
				continue;
			}
			
			// The original inner table is read while the clone takes the results, and the clone
			// then replaces the outer entry, so neither table is changed during its own
			// enumeration.
			foreach (DictionaryEntry columnData in rowData.Value.ToHashtable())
            {
				cloneTileData.Set(columnData.Key, LockGameDataObject(objectiveIds, columnData.Value.ToHashtable()));
			}

			ObjectData.Set(rowData.Key, cloneTileData);
		}

		// Only this saved-data path requests a save; the live-tile path changes the tiles instead.
		GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
	}
	
	/// <summary>
	/// Locks the game data of a specific item object which are linked to the objectives which have no available progress left after the reward is given.
	/// </summary>
	/// <param name="objectiveIds">Objective identifiers.</param>
	/// <param name="itemData">Item data.</param>
	private Hashtable LockGameDataObject(HashSet<string> objectiveIds, Hashtable itemData)
    {
		if (itemData.IsNullOrEmpty())
		{
			return null;
		}
		
		// "objective_ids" is comma-separated. Example: "a,b" against the set {b} clears the
		// IsStorable flag; a second match clears it again with no further effect.
		string[] itemDataObjectiveIds = itemData.Get("objective_ids").Split(',');

		foreach (string objectiveId in itemDataObjectiveIds)
		{
			if (objectiveIds.Contains(objectiveId))
            {
				EntityObject.States objectStates = (EntityObject.States)itemData.Get("object_states").ToInt();
				
				// The bitwise clear removes only IsStorable and keeps every other state flag.
				objectStates &= ~EntityObject.States.IsStorable;
				
				itemData.Set("object_states", (int)objectStates);
			}
		}
		
		// An object placed on this item is processed recursively with the same ids, so nested
		// placements are locked too.
		if (itemData.ContainsKey("placable_object"))
		{
			itemData.Set("placable_object", LockGameDataObject(objectiveIds, itemData.GetHashtable("placable_object")));
		}
		
		return itemData;
	}

	/// <summary>
	/// Sets all objects destroyable which are linked to the objectives which have no available progress left after the reward is given.
	/// </summary>
	/// <param name="ignoreStorable">If set to <c>true</c> ignore objects which are storable.</param>
	public void SetObjectsDestroyable(bool ignoreStorable = false)
    {
		// Nothing happens until the current quest's objective rewards are claimed; the tutorial
		// tip is shown only in that case.
		if (CurrentQuest.ObjectiveRewardsClaimed)
        {
			if (WorldMapManager.Instance.ActiveInterior.Exists() && WorldMapManager.Instance.ActiveInterior.Equals(this))
            {
				SetInteriorTileObjectsDestroyable(ignoreStorable);
			}
            else
            {
				SetGameDataObjectsDestroyable(ignoreStorable);
			}

			TutorialManager.Instance.ShowTip("FIRST_TIME_OBJECTIVES_REWARDS_CLAIMED", true);
		}
	}
	
	/// <summary>
	/// Sets all interior tile objects destroyable which are linked to the objectives which have no available progress left after the reward is given.
	/// </summary>
	/// <param name="ignoreStorable">If set to <c>true</c> ignore objects which are storable.</param>
	private void SetInteriorTileObjectsDestroyable(bool ignoreStorable = false)
	{
		for (int rowIndex = tiles.GetLowerBound(0); rowIndex <= tiles.GetUpperBound(0); rowIndex++)
		{
			for (int columnIndex = tiles.GetLowerBound(1); columnIndex <= tiles.GetUpperBound(1); columnIndex++)
			{
				tiles[rowIndex, columnIndex].SetTileObjectDestroyable(ignoreStorable);
            }
		}
		
		UIManager.Instance.HandleAction<InteriorView>(v => v.UpdateUI());
	}
	
	/// <summary>
	/// Sets all game data destroyable which are linked to the objectives which have no available progress left after the reward is given.
	/// </summary>
	private void SetGameDataObjectsDestroyable(bool ignoreStorable = false)
	{
		// Uses the same clone-and-replace pattern as LockGameDataObjects, for the same reason.
		foreach (DictionaryEntry rowData in ObjectData.Clone() as Hashtable)
		{
			if (rowData.Value.IsNullOrEmpty() || rowData.Value is bool)
            {
				continue;
			}
			
			Hashtable cloneTileData = rowData.Value.ToHashtable().Clone() as Hashtable;
			
			if (cloneTileData.IsNullOrEmpty())
			{
				continue;
			}
			
			foreach (DictionaryEntry columnData in rowData.Value.ToHashtable())
            {
				cloneTileData.Set(columnData.Key, SetGameDataObjectDestroyable(columnData.Value.ToHashtable(), ignoreStorable));
			}

			ObjectData.Set(rowData.Key, cloneTileData);
		}

		GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);
	}

	/// <summary>
	/// Sets the game data destroyable for a specific item object which are linked to the objectives which have no available progress left after the reward is given.
	/// </summary>
	/// <param name="itemData">Item data.</param>
	private Hashtable SetGameDataObjectDestroyable(Hashtable itemData, bool ignoreStorable = false)
	{
		if (itemData.IsNullOrEmpty())
		{
			return null;
		}
		
		EntityObject.States objectStates = (EntityObject.States)itemData.Get("object_states").ToInt();
		
		// IsDestroyable is added unless ignoreStorable is true and the object is storable. With
		// ignoreStorable false every object becomes destroyable.
		if (!ignoreStorable || !objectStates.HasFlag(EntityObject.States.IsStorable))
		{
			objectStates |= EntityObject.States.IsDestroyable;
		}
		
		// The states are written back even when no flag changed.
		itemData.Set("object_states", (int)objectStates);
		
		if (itemData.ContainsKey("placable_object"))
		{
			itemData.Set("placable_object", SetGameDataObjectDestroyable(itemData.GetHashtable("placable_object"), ignoreStorable));
		}
		
		return itemData;
	}
	
	/// <summary>
	/// Fills all objects.
	/// </summary>
	/// <param name="itemObjects">Item objects.</param>
	public void FillObjects(List<ItemObjectSettings> itemObjects)
    {
		// Picks the source of items: live tiles for the active interior, saved object data if any
		// exists, or else the template's tile data. Template material objects are appended in all
		// three cases.
		if (Equals(WorldMapManager.Instance.ActiveInterior))
        {
			FillInteriorTileObjects(itemObjects);
		}
        else if (HasObjectData)
        {
			FillGameDataObjects(itemObjects);
		}
        else
        {
			FillTemplateDataObjects(itemObjects);
		}

		levelTemplate.FillTemplateMaterialObjects(itemObjects);
	}
	
	/// <summary>
	/// Fills all interior tile objects.
	/// </summary>
	/// <param name="itemObjects">Item objects.</param>
	public void FillInteriorTileObjects(List<ItemObjectSettings> itemObjects)
	{
		for (int rowIndex = tiles.GetLowerBound(0); rowIndex <= tiles.GetUpperBound(0); rowIndex++)
		{
			for (int columnIndex = tiles.GetLowerBound(1); columnIndex <= tiles.GetUpperBound(1); columnIndex++)
			{
				tiles[rowIndex, columnIndex].FillObjects(itemObjects);
            }
		}
	}
	
	/// <summary>
	/// Fills all game data objects.
	/// </summary>
	/// <param name="itemObjects">Item objects.</param>
	public void FillGameDataObjects(List<ItemObjectSettings> itemObjects)
	{
		// Enumerates a shallow copy of ObjectData and only reads from it; values that are booleans
		// or empty are skipped.
		Hashtable cloneObjectData = ObjectData.Clone() as Hashtable;
		
		foreach (DictionaryEntry rowData in cloneObjectData)
		{
			if (rowData.Value.IsNullOrEmpty() || rowData.Value is bool)
            {
				continue;
			}
			
			Hashtable tileData = rowData.Value.ToHashtable();

			if (tileData.IsNullOrEmpty())
			{
				continue;
			}
			
			foreach (DictionaryEntry columnData in tileData)
            {
				FillGameDataObject(columnData.Value.ToHashtable(), itemObjects);
			}
		}
	}
	
	/// <summary>
	/// Fills a specific game data object.
	/// </summary>
	/// <param name="itemData">Item data.</param>
	/// <param name="itemObjects">Item objects.</param>
	public void FillGameDataObject(Hashtable itemData, List<ItemObjectSettings> itemObjects)
	{
		// Each occurrence adds its settings, so duplicates stay in the list. An object placed on
		// this one adds its own settings through the recursion.
		if (itemData.IsNullOrEmpty()) return;
		ItemObjectSettings itemObjectSettings = ResourceManager.Instance.GetObject<ItemObjectSettings>(EntityObject.ObjectTypes.Item,
																							 			itemData.Get("id"));

		if (itemObjectSettings.Exists())
        {
			itemObjects.Add(itemObjectSettings);
		}
		
		if (itemData.ContainsKey("placable_object"))
        {
        	FillGameDataObject(itemData.GetHashtable("placable_object"), itemObjects);
		}
	}
	
	/// <summary>
	/// Fills all template data objects.
	/// </summary>
	/// <param name="itemObjects">Item objects.</param>
	public void FillTemplateDataObjects(List<ItemObjectSettings> itemObjects)
	{
		// Without a template, no template objects are added here.
		if (levelTemplate.IsNullOrEmpty())
		{
			return;
		}

		TemplateLevelTile[,] tileData = levelTemplate.TileData;
		
		for (int rowIndex = tileData.GetLowerBound(0); rowIndex <= tileData.GetUpperBound(0); rowIndex++)
        {
			for (int columnIndex = tileData.GetLowerBound(1); columnIndex <= tileData.GetUpperBound(1); columnIndex++)
            {
				tileData[rowIndex, columnIndex].FillObjects(itemObjects);
			}
		}
	}

    /// <summary>
    /// Gets an available interior tile for the given item object
    /// </summary>
    /// <returns>The available interior tile.</returns>
	public InteriorTile GetAvailableInteriorTile(ItemObject itemObject)
	{
		// Wall items are rejected when the template has no wallpapers, so no tile search runs for
		// them.
		if (!IsValidPlacableObject(itemObject.ItemObjectSettings))
		{
			return null;
		}
		
		InteriorTile.Layers layerType = InteriorTile.Layers.TileObject;

		// Layer types with no matching case keep the TileObject default.
		switch (itemObject.ItemObjectSettings.SurfaceLayerType)
		{
			case ItemObjectSettings.SurfaceLayerTypes.Ground:
				layerType = InteriorTile.Layers.GroundObject;
				break;
			case ItemObjectSettings.SurfaceLayerTypes.Tile:
				layerType = InteriorTile.Layers.TileObject;
				break;
			case ItemObjectSettings.SurfaceLayerTypes.Wall:
				layerType = InteriorTile.Layers.WallObject;
				break;
			case ItemObjectSettings.SurfaceLayerTypes.Ceiling:
				layerType = InteriorTile.Layers.CeilingObject;
				break;
		}
		
		List<InteriorTile> validTiles = new List<InteriorTile>();
		
		for (int rowIndex = tiles.GetLowerBound(0); rowIndex <= tiles.GetUpperBound(0); rowIndex++)
		{
			for (int columnIndex = tiles.GetLowerBound(1); columnIndex <= tiles.GetUpperBound(1); columnIndex++)
			{
				if (tiles[rowIndex, columnIndex].IsValid(itemObject, layerType))
				{
					validTiles.Add(tiles[rowIndex, columnIndex]);
				}
			}
		}

		if (validTiles.IsNullOrEmpty())
		{
			return null;
		}
		
		// The reference point comes from a ray through the screen centre, and each valid tile's
		// Position is measured against it.
		Vector3 screenCenter = RENVEVIATools.GetPointFromRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f), int.MinValue);
		InteriorTile closestTile = null;
		float closestDistance = 0f;

		foreach (InteriorTile tile in validTiles)
		{
			float distance = (tile.Position - screenCenter).magnitude;
			
			// The null check takes the first tile whatever the placeholder distance of 0. The
			// strict comparison keeps the earlier tile of the row-major scan on ties.
			if (closestTile.IsNullOrEmpty() || distance < closestDistance)
			{
				closestTile = tile;
				closestDistance = distance;
			}
		}

		return closestTile;
	}
	
	/// <summary>
	/// Determines whether the placable object is a valid object.
	/// </summary>
	/// <returns><c>true</c> if this is a valid placable object; otherwise, <c>false</c>.</returns>
	/// <param name="itemObjectSettings">Item object settings.</param>
	public bool IsValidPlacableObject(ItemObjectSettings itemObjectSettings, bool handleNotification = false)
    {
        // Wall surface materials and wall-layer items count as valid only when the template has a
        // positive number of wallpapers. The "NO_WALLS" message appears only when
        // handleNotification is true; every other item is valid.
        bool hasWallpapers = levelTemplate.NumberOfWallpapers.IsPositive();

		if (itemObjectSettings.SurfaceObjectType.Equals(ItemObjectSettings.SurfaceObjectTypes.WallSurfaceMaterial) ||
			itemObjectSettings.SurfaceLayerType.Equals(ItemObjectSettings.SurfaceLayerTypes.Wall))
		{
			if (!hasWallpapers && handleNotification)
            {
				UIManager.Instance.Get<NotificationMessageBar>().SetMessage("NO_WALLS");
			}
		
			return hasWallpapers;
		}

		return true;
	}
}
