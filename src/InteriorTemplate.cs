/*
 * Holds an interior room prefab and serialized rows of template tiles, and instantiates them into
 * the scene. Build creates the room under a holder, adds colliders to its ground and terrain
 * children, and builds every tile. BuildAsync first tears down the preview, then creates only the
 * room as a preview and refills the tile grid without building tiles. Scene and preview instances
 * are kept in two separate SceneObjects sets, both keyed "InteriorObject", so SetObjectMaterials
 * and Destroy must be told which set to use.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteriorTemplate : Template
{
	[SerializeField][HideInInspector][Tooltip("Room object of the interior")] GameObject interiorObject;
	[SerializeField][HideInInspector][Tooltip("Template tile data according to grid size")] List<TemplateTileRow> tiles = new List<TemplateTileRow>();
	/// <summary>
	/// Cache of the tile rows as a grid indexed [row, column], with gridSize[1] rows and
	/// gridSize[0] columns; it is not serialized.
	/// </summary>
	[System.NonSerialized] TemplateTile[,] tileData;
	[System.NonSerialized] SceneObjects<string> sceneObjects = new SceneObjects<string>();
	[System.NonSerialized] SceneObjects<string> previewObjects = new SceneObjects<string>();



	/////////////
	// ACCESSORS
	public GameObject InteriorObject
	{
		get
		{
			return interiorObject;
		}
	}

	public TemplateTile[,] TileData
	{
		get
		{
			// Once the grid exists it is reused. Otherwise it is sized from gridSize and filled
			// only as far as the stored rows reach, so any cells beyond them stay null. For
			// example, gridSize {3,2} gives a grid of 2 rows by 3 columns.
			if(tileData.Exists())
				return tileData;

			tileData = new TemplateTile[gridSize[1], gridSize[0]];
			for(int i=0;i<tiles.Count;i++)
			{
				for(int j=0;j<tiles[i].Tiles.Count;j++)
					tileData[i,j] = tiles[i].Tiles[j];
			}

			return tileData;
		}
	}



	//////////
	// EVENTS
	public void Build(Transform objectHolder)
	{
		sceneObjects.CreateObject("InteriorObject", interiorObject, objectHolder);
		// The room prefab must have children named ground and terrain; if either is missing, the
		// chained access fails.
		sceneObjects.Objects["InteriorObject"].transform.FindChild("ground").gameObject.AddComponent<BoxCollider>();
		sceneObjects.Objects["InteriorObject"].transform.FindChild("ground").gameObject.layer = 31;
		sceneObjects.Objects["InteriorObject"].transform.FindChild("terrain").gameObject.AddComponent<MeshCollider>();
		sceneObjects.Objects["InteriorObject"].transform.FindChild("terrain").gameObject.layer = 29;

		// The loops walk every cell of gridSize, so tiles needs at least gridSize[1] rows of
		// gridSize[0] tiles each, or the indexing throws.
		tileData = new TemplateTile[gridSize[1], gridSize[0]];
		for(int i=tileData.GetLowerBound(0);i<=tileData.GetUpperBound(0);i++)
		{
			for(int j=tileData.GetLowerBound(1);j<=tileData.GetUpperBound(1);j++)
			{
				tileData[i,j] = tiles[i].Tiles[j];
				// The row index is flipped. With 3 stored rows, row i=0 is built as row 2 and row
				// 2 as row 0.
				tileData[i,j].Build(objectHolder, "Interior", (tiles.Count - 1) - i, j);
			}
		}
	}

	public void BuildAsync(Transform objectHolder, UIObject previewUI)
	{
		// Clears the previous preview objects, and any tiles in the cached grid, before they are
		// created again.
		Destroy(true);

		previewObjects.CreateObject("InteriorObject", interiorObject, objectHolder);

		tileData = new TemplateTile[gridSize[1], gridSize[0]];
		for(int i=tileData.GetLowerBound(0);i<=tileData.GetUpperBound(0);i++)
		{
			for(int j=tileData.GetLowerBound(1);j<=tileData.GetUpperBound(1);j++)
				tileData[i,j] = tiles[i].Tiles[j];
		}
	}

	public void SetObjectMaterials(string childName, TemplateMaterialObject[] materialObjects, bool isPreview, params Material[] materials)
	{
		// Returns without any effect when no room prefab is set.
		if(interiorObject.IsNullOrEmpty())
			return;

		(isPreview ? previewObjects : sceneObjects).SetMaterial("InteriorObject", childName, materialObjects, materials);
	}

	public void Destroy(bool isPreview = false)
	{
		if(tileData.Exists())
		{
			for(int i=tileData.GetLowerBound(0);i<=tileData.GetUpperBound(0);i++)
			{
				for(int j=tileData.GetLowerBound(1);j<=tileData.GetUpperBound(1);j++)
				{
					if(tileData.Exists() && tileData.IsValid(i,j))
						tileData[i,j].Destroy();
				}
			}
		}

		(isPreview ? previewObjects : sceneObjects).Destroy();
	}
}
