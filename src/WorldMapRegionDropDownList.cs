using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The regions of a world map season.
/// </summary>
[Serializable]
public class WorldMapRegionDropDownList : RENVEVIASelectionDropDownList<WorldMapRegion> {

	#region Fields
	private Hashtable regionData;
	#endregion

	#region Properties
	/// <summary>
	/// The game data of the regions by region id.
	/// </summary>
	public Hashtable RegionData {
		get {
			if(regionData.IsNullOrEmpty()) {
				regionData = new Hashtable();
				list.HandleAction(r => regionData.Set(r.Id, r.Data));
			}
			return regionData;
		}
	}
	#endregion

	#region Methods
	public WorldMapRegionDropDownList() : base(false) { }

	/// <summary>
	/// Hands each region its saved game data.
	/// </summary>
	public void HandleGameData(Hashtable regionData) {
		list.HandleAction(r => r.HandleGameData(regionData.GetHashtable(r.Id)));
	}

	/// <summary>
	/// Builds the regions.
	/// </summary>
	public void Build(Transform objectHolder, string parentPath) {
		list.HandleAction(r => r.Build(objectHolder, parentPath, list));
	}

	/// <summary>
	/// Destroys the regions.
	/// </summary>
	public void Destroy() {
		list.HandleAction(r => r.Destroy());
	}
	#endregion
}
