using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tile of a template level: the items placed on it at the start of the level.
/// </summary>
[Serializable]
public class TemplateLevelTile : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Items placed on the tile")]
	private List<TemplateItemObject> itemObjects = new List<TemplateItemObject>();

	[NonSerialized]
	private List<ItemObject> sceneObjects;
	[NonSerialized]
	private List<ItemObject> previewObjects;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the game data of the tile's items, in the form the interior tiles save it.
	/// </summary>
	private Hashtable TemplateData
	{
		get
		{
			Hashtable data = new Hashtable();
			data.Set("ground", GetLayerData(InteriorTile.Layers.GroundObject));
			data.Set("tile", GetLayerData(InteriorTile.Layers.TileObject, InteriorTile.Layers.PlacableTileObject));
			data.Set("wall", GetLayerData(InteriorTile.Layers.WallObject, InteriorTile.Layers.PlacableWallObject));
			data.Set("ceiling", GetLayerData(InteriorTile.Layers.CeilingObject));
			return data;
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Creates the items of the tile from the template.
	/// </summary>
	public void CreateObjectsFromTemplate(Action<ItemObject> groundAction, Action<ItemObject> tileAction, Action<ItemObject> wallAction, Action<ItemObject> ceilingAction, Transform objectHolder, int row, int column)
	{
		CreateObjectsFromData(groundAction, tileAction, wallAction, ceilingAction, objectHolder, row, column, TemplateData);
	}

	/// <summary>
	/// Creates the items of the tile from saved data.
	/// </summary>
	public void CreateObjectsFromData(Action<ItemObject> groundAction, Action<ItemObject> tileAction, Action<ItemObject> wallAction, Action<ItemObject> ceilingAction, Transform objectHolder, int row, int column, Hashtable data)
	{
		CreateObject(groundAction, data.GetHashtable("ground"), objectHolder, row, column);
		CreateObject(tileAction, data.GetHashtable("tile"), objectHolder, row, column);
		CreateObject(wallAction, data.GetHashtable("wall"), objectHolder, row, column);
		CreateObject(ceilingAction, data.GetHashtable("ceiling"), objectHolder, row, column);
	}

	/// <summary>
	/// Creates the preview items of the tile from the template.
	/// </summary>
	public IEnumerator CreateObjectsFromTemplateAsync(Action<ItemObject> groundAction, Action<ItemObject> tileAction, Action<ItemObject> wallAction, Action<ItemObject> ceilingAction, Transform objectHolder, int row, int column, UIObject previewUI)
	{
		return CreateObjectsFromDataAsync(groundAction, tileAction, wallAction, ceilingAction, objectHolder, row, column, TemplateData, previewUI);
	}

	/// <summary>
	/// Creates the preview items of the tile from saved data.
	/// </summary>
	public IEnumerator CreateObjectsFromDataAsync(Action<ItemObject> groundAction, Action<ItemObject> tileAction, Action<ItemObject> wallAction, Action<ItemObject> ceilingAction, Transform objectHolder, int row, int column, Hashtable data, UIObject previewUI)
	{
		yield return previewUI.StartCoroutine(ItemObject.CreateObjectFromDataAsync(data.GetHashtable("ground"), objectHolder, row, column, previewUI, i => AddObject(groundAction, i, true)));
		yield return previewUI.StartCoroutine(ItemObject.CreateObjectFromDataAsync(data.GetHashtable("tile"), objectHolder, row, column, previewUI, i => AddObject(tileAction, i, true)));
		yield return previewUI.StartCoroutine(ItemObject.CreateObjectFromDataAsync(data.GetHashtable("wall"), objectHolder, row, column, previewUI, i => AddObject(wallAction, i, true)));
		yield return previewUI.StartCoroutine(ItemObject.CreateObjectFromDataAsync(data.GetHashtable("ceiling"), objectHolder, row, column, previewUI, i => AddObject(ceilingAction, i, true)));
	}

	/// <summary>
	/// Adds the template items of the tile to the given list.
	/// </summary>
	public void AddTemplateObjects(List<TemplateItemObject> templateItemObjects)
	{
		templateItemObjects.AddRange(itemObjects);
	}

	/// <summary>
	/// Adds the settings of the tile's template items to the given list.
	/// </summary>
	public void FillObjects(List<ItemObjectSettings> itemObjectSettings)
	{
		foreach (TemplateItemObject itemObject in itemObjects)
		{
			ItemObjectSettings settings = itemObject.GetItemObjectSettings();
			if (settings.Exists())
			{
				itemObjectSettings.Add(settings);
			}
		}
	}

	/// <summary>
	/// Destroys the items the tile created.
	/// </summary>
	/// <param name="isPreview">If set to <c>true</c> the preview items are destroyed.</param>
	public void Destroy(bool isPreview = false)
	{
		List<ItemObject> objects = GetObjects(isPreview);
		objects.HandleAction(o => o.Exists(), o => o.Destroy());
		objects.Clear();
	}

	private void CreateObject(Action<ItemObject> createdAction, Hashtable itemData, Transform objectHolder, int row, int column)
	{
		ItemObject itemObject = ItemObject.CreateObjectFromData(itemData, objectHolder, row, column);
		if (itemObject.Exists())
		{
			AddObject(createdAction, itemObject, false);
		}
	}

	private void AddObject(Action<ItemObject> createdAction, ItemObject itemObject, bool isPreview)
	{
		GetObjects(isPreview).Add(itemObject);
		createdAction(itemObject);
	}

	private List<ItemObject> GetObjects(bool isPreview)
	{
		if (isPreview)
		{
			return previewObjects ?? (previewObjects = new List<ItemObject>());
		}
		return sceneObjects ?? (sceneObjects = new List<ItemObject>());
	}

	private Hashtable GetLayerData(InteriorTile.Layers layer, InteriorTile.Layers? placableLayer = null)
	{
		TemplateItemObject itemObject = itemObjects.Find(o => o.Layer == layer);
		if (itemObject.IsNullOrEmpty())
		{
			return null;
		}

		Hashtable data = itemObject.Data;
		TemplateItemObject placableItemObject = itemObjects.Find(o => o.Layer == placableLayer);
		if (placableItemObject.Exists())
		{
			data.Set("placable_object", placableItemObject.Data);
		}
		return data;
	}
	#endregion
}
