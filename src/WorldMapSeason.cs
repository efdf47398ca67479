/*
 * Holds one season's terrain prefab, map objects and regions, saves and restores region progress
 * through a Hashtable, and builds or tears down the season's scene hierarchy. Data writes the
 * regions' current data under "region_data", and HandleGameData reads it back from the same key.
 * Build replaces any object already at parentPath/season with a fresh holder, then places the
 * terrain, map objects and regions under it. Destroy removes regions, objects, the terrain and
 * then the holder. objectHolder and sceneObjects are not serialized, so Destroy only finds scene
 * objects created by a Build in the same session.
 */
using System.Collections;

using UnityEngine;

public class WorldMapSeason : RENVEVIAScriptableObject
{
    public enum Seasons
    {
        Spring,
        Summer,
        Autumn,
        Winter,
    }

    [SerializeField]
    [HideInInspector]
    private Seasons season;

    [HideInInspector]
    [SerializeField]
    private GameObject terrainObject;
    [System.NonSerialized]
    private Transform objectHolder;

    [SerializeField]
    [HideInInspector]
    private WorldMapObjectDropDownList worldMapObjects = new WorldMapObjectDropDownList();

    [HideInInspector]
    [SerializeField]
    private WorldMapRegionDropDownList regions = new WorldMapRegionDropDownList();
    [System.NonSerialized]
    private SceneObjects<string> sceneObjects = new SceneObjects<string>();

    #region Properties

    public Seasons Season
    {
        get
        {
            return season;
        }
    }

    public WorldMapRegionDropDownList Regions
    {
        get
        {
            return regions;
        }
    }

    #endregion

    #region Data
    private Hashtable data;
    /// <summary>
    /// The cached table is kept unless null or empty, but "region_data" is rewritten on every read,
    /// so the returned data always reflects current region state.
    /// </summary>
    public Hashtable Data
    {
        get
        {
            if (data.IsNullOrEmpty())
            {
                data = new Hashtable();
            }
            data.Set("region_data", regions.RegionData);
            return data;
        }
    }

    public void HandleGameData(Hashtable seasonData)
    {
        // Missing or empty season data is logged and leaves the regions unchanged.
        if (seasonData.IsNullOrEmpty())
        {
            RENVEVIATools.LogError("[WorldMapSeason] HandleGameData: GameData with season={0} not found", false, season);
            return;
        }

        regions.HandleGameData(seasonData.GetHashtable("region_data"));
    }
    #endregion

    #region New Game
    public void NewGameData(string startRegion)
    {
        // If no region has the id startRegion, nothing is initialized or unlocked.
        WorldMapRegion worldMapRegion = regions.List.Find(r => r.Id.Equals(startRegion));
        if (worldMapRegion.Exists())
        {
            worldMapRegion.NewGameData();
            worldMapRegion.UnlockRegion(true);
        }
    }
    #endregion

    #region Scene

    public void Build(Transform objectHolder, string parentPath)
    {
        // For example, parentPath "WorldMap" and Summer give "WorldMap/Summer", the path
        // CreateObjectHolder looks up to remove an earlier build.
        string path = string.Format("{0}/{1}", parentPath, season);

        CreateObjectHolder(objectHolder, path);
        sceneObjects.CreateObject("TerrainObject", terrainObject, this.objectHolder, Vector3.zero);

        worldMapObjects.Build(this.objectHolder, path);
        regions.Build(this.objectHolder, path);
    }

    private void CreateObjectHolder(Transform targetParent, string targetPath)
    {
        GameObject existed = GameObject.Find(targetPath);
        if (existed.Exists())
        {
            // Immediate destruction stops the old holder from lingering alongside the new one.
            DestroyImmediate(existed);
        }

        this.objectHolder = new GameObject(season.ToString()).transform;
        this.objectHolder.parent = targetParent;

        this.objectHolder.ResetLocal();
    }

    public void Destroy()
    {
        regions.Destroy();
        worldMapObjects.Destroy();

        sceneObjects.Destroy();
        if (objectHolder.Exists())
        {
            Destroy(objectHolder.gameObject);
        }
    }
    #endregion
}
