/*
 * Level setup that pairs an InteriorTemplate with per-level tile rows and material sets, and
 * builds the interior with them. Terrain and wall materials come from TemplateMaterialObject
 * arrays, whose current materials are read when building; the other surfaces use plain Material
 * arrays. HandleGameData applies stored data to those material objects by index, and Data,
 * TerrainData and WallData produce Hashtables of their state keyed the same way. BuildInterior
 * applies materials to named children of the scene room; BuildInteriorAsync does the same on the
 * preview room and uses the preview ground materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteriorTemplateLevel : TemplateLevel
{
	[SerializeField][HideInInspector][Tooltip("Interior template used for this level")] InteriorTemplate interiorTemplate;
	[SerializeField][HideInInspector][Tooltip("Template level tile data according to grid size")] List<TemplateLevelTileRow> tiles = new List<TemplateLevelTileRow>();
	[SerializeField][HideInInspector] TemplateMaterialObject[] terrainMaterialObjects = new TemplateMaterialObject[1];
	/// <summary>
	/// Lazily built cache of terrain material data, keyed by material index.
	/// </summary>
	Hashtable terrainData;
	[SerializeField][HideInInspector] TemplateMaterialObject[] wallMaterialObjects = new TemplateMaterialObject[1];
	Hashtable wallData;
	[Tooltip("Materials used for the exterior")][SerializeField][HideInInspector] Material[] exteriorMaterials = new Material[1];
	[Tooltip("Materials used for the doorsteps")][SerializeField][HideInInspector] Material[] doorstepMaterials = new Material[1];
	[Tooltip("Materials used for the ground")][SerializeField][HideInInspector] Material[] groundMaterials = new Material[1];
	[Tooltip("Materials used for the ground preview")][HideInInspector][SerializeField] Material[] previewGroundMaterials = new Material[1];
	[Tooltip("Materials used for the ground")][SerializeField][HideInInspector] Material[] shadowMaterials = new Material[1];
	[System.NonSerialized] TemplateLevelTile[,] tileData;
	Hashtable data;

	

	/////////////
	// ACCESSORS
	public InteriorTemplate InteriorTemplate
	{
		get
		{
			return interiorTemplate;
		}
	}

	public TemplateMaterialObject[] TerrainMaterialObjects
	{
		get
		{
			return terrainMaterialObjects;
		}
	}

	private Material[] terrainMaterials
	{
		get
		{
			// Element i of the result is the current material of terrainMaterialObjects[i], so
			// material slots keep the order of the array.
			Material[] materials = new Material[terrainMaterialObjects.Length];
			for(int i=0;i<materials.Length;i++)
				materials[i] = terrainMaterialObjects[i].CurrentMaterial;
			return materials;
		}
	}

	public Hashtable TerrainData
	{
		get
		{
			// The cache is built once and reused. It is rebuilt on every read while it is empty,
			// for example when there are no terrain material objects.
			if(terrainData.IsNullOrEmpty())
			{
				terrainData = new Hashtable();
				// Keys are the ints 0 to n-1. HandleMaterialData reads keys through
				// ToString().ToInt(), so int keys and numeric string keys map to the same index.
				for(int i=0;i<terrainMaterialObjects.Length;i++)
					terrainData.Set(i, terrainMaterialObjects[i].Data);
			}
			return terrainData;
		}
	}

	public TemplateMaterialObject[] WallMaterialObjects
	{
		get
		{
			return wallMaterialObjects;
		}
	}

	private Material[] wallMaterials
	{
		get
		{
			Material[] materials = new Material[wallMaterialObjects.Length];
			for(int i=0;i<materials.Length;i++)
				materials[i] = wallMaterialObjects[i].CurrentMaterial;
			return materials;
		}
	}

	public Hashtable WallData
	{
		get
		{
			// Same caching as TerrainData, for wall materials keyed by index.
			if(wallData.IsNullOrEmpty())
			{
				wallData = new Hashtable();
				for(int i=0;i<wallMaterialObjects.Length;i++)
					wallData.Set(i, wallMaterialObjects[i].Data);
			}
			return wallData;
		}
	}

	public int Rows
	{
		get
		{
			// Rows and columns come from the template's GridSize, in the same [1] rows, [0]
			// columns order that InteriorTemplate uses.
			return interiorTemplate.GridSize[1];
		}
	}

	public int Columns
	{
		get
		{
			return interiorTemplate.GridSize[0];
		}
	}

	public TemplateLevelTile[,] TileData
	{
		get
		{
			// Returns null when no template is assigned. Otherwise the grid is cached after the
			// first read, and tiles must cover Rows by Columns.
			if(interiorTemplate.IsNullOrEmpty())
				return null;

			if(tileData.Exists())
				return tileData;

			tileData = new TemplateLevelTile[Rows, Columns];
			for(int i=tileData.GetLowerBound(0);i<=tileData.GetUpperBound(0);i++)
			{
				for(int j=tileData.GetLowerBound(1);j<=tileData.GetUpperBound(1);j++)
					tileData[i,j] = tiles[i].Tiles[j];
			}

			return tileData;
		}
	}

	public int NumberOfFloors
	{
		get
		{
			// Each terrain material object counts as one floor option, and each wall material
			// object as one wallpaper.
			return terrainMaterialObjects.Length;
		}
	}

	public int NumberOfWallpapers
	{
		get
		{
			return wallMaterialObjects.Length;
		}
	}

	public Hashtable Data
	{
		get
		{
			// Uses the keys terrain_data and wall_data, the same keys HandleGameData reads back.
			if(data.IsNullOrEmpty())
			{
				data = new Hashtable();
				data.Set("terrain_data", TerrainData);
				data.Set("wall_data", WallData);
			}
			return data;
		}
	}



	//////////
	// EVENTS
	public void HandleGameData(Hashtable templateData)
	{
		// Missing or empty data is logged with this level's id, and the materials are left
		// unchanged.
		if(templateData.IsNullOrEmpty())
		{
			"[InteriorTemplateLevel] HandleGameData: GameData with id={0} not found".LogError(id);
			return;
		}

		HandleMaterialData(templateData.GetHashtable("terrain_data"), terrainMaterialObjects);
		HandleMaterialData(templateData.GetHashtable("wall_data"), wallMaterialObjects);
	}

	private void HandleMaterialData(Hashtable materialData, TemplateMaterialObject[] materialObjects)
	{
		if(materialData.IsNullOrEmpty())
		{
			"[InteriorTemplateLevel] HandleGameData: MaterialData with id={0} not found".LogError(id);
			return;
		}

		foreach(DictionaryEntry material in materialData)
		{
			// Each key must parse to an index inside materialObjects; for example, key "1" updates
			// materialObjects[1].
			int materialIndex = material.Key.ToString().ToInt();
			TemplateMaterialObject materialObject = materialObjects[materialIndex];
			materialObject.HandleGameData(material.Value.ToHashtable());
		}
	}

	public void BuildInterior(Transform objectHolder)
	{
		// The template is built first so that the room's scene objects exist before their
		// materials are set.
		interiorTemplate.Build(objectHolder);

		if(interiorTemplate.InteriorObject.Exists())
		{
			interiorTemplate.SetObjectMaterials("terrain", terrainMaterialObjects, false, terrainMaterials);
			interiorTemplate.SetObjectMaterials("walls", wallMaterialObjects, false, wallMaterials);
			// Plain material arrays pass null for the material objects and are applied as they
			// are.
			interiorTemplate.SetObjectMaterials("outside", null, false, exteriorMaterials);
			interiorTemplate.SetObjectMaterials("doorstep", null, false, doorstepMaterials);
			interiorTemplate.SetObjectMaterials("ground", null, false, groundMaterials);
			interiorTemplate.SetObjectMaterials("shadow", null, false, shadowMaterials);
		}
	}

	public IEnumerator BuildInteriorAsync(Transform objectHolder, UIObject previewUI)
	{
		interiorTemplate.BuildAsync(objectHolder, previewUI);

		if(interiorTemplate.InteriorObject.Exists())
		{
			interiorTemplate.SetObjectMaterials("terrain", terrainMaterialObjects, true, terrainMaterials);
			interiorTemplate.SetObjectMaterials("walls", wallMaterialObjects, true, wallMaterials);
			interiorTemplate.SetObjectMaterials("outside", null, true, exteriorMaterials);
			interiorTemplate.SetObjectMaterials("doorstep", null, true, doorstepMaterials);
			// The preview uses previewGroundMaterials in place of groundMaterials, and every call
			// targets the preview objects.
			interiorTemplate.SetObjectMaterials("ground", null, true, previewGroundMaterials);
			interiorTemplate.SetObjectMaterials("shadow", null, true, shadowMaterials);
		}
		// The coroutine does all its work in its first step and yields nothing.
		yield break;
	}

	/// <summary>
	/// Appends the non-null MaterialObject of each terrain entry, then of each wall entry, to the
	/// caller's list; duplicates are not filtered.
	/// </summary>
	public void FillTemplateMaterialObjects(List<ItemObjectSettings> itemObjects)
	{
		for(int i=0;i<terrainMaterialObjects.Length;i++)
		{
			if(terrainMaterialObjects[i].MaterialObject.Exists())
				itemObjects.Add(terrainMaterialObjects[i].MaterialObject);
		}

		for(int i=0;i<wallMaterialObjects.Length;i++)
		{
			if(wallMaterialObjects[i].MaterialObject.Exists())
				itemObjects.Add(wallMaterialObjects[i].MaterialObject);
		}
	}

	public void Destroy(bool isPreview = false)
	{
		// The template's room and tiles are destroyed first, in the same scene or preview set.
		if(interiorTemplate.Exists())
			interiorTemplate.Destroy(isPreview);

		// tileData is only filled after TileData has been read, so without that there are no level
		// tiles to destroy.
		if(tileData.IsNullOrEmpty())
			return;

		for(int i=tileData.GetLowerBound(0);i<=tileData.GetUpperBound(0);i++)
		{
			for(int j=tileData.GetLowerBound(1);j<=tileData.GetUpperBound(1);j++)
			{
				if(tileData.Exists())
					tileData[i,j].Destroy(isPreview);
			}
		}
	}
}
