using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The structure plots of a world map region.
/// </summary>
[Serializable]
public class WorldMapStructurePlotDropDownList : RENVEVIASelectionDropDownList<WorldMapStructurePlot> {

	#region Fields
	private Hashtable structurePlotData;
	#endregion

	#region Properties
	/// <summary>
	/// The game data of the structure plots by structure plot id.
	/// </summary>
	public Hashtable StructurePlotData {
		get {
			if(structurePlotData.IsNullOrEmpty()) {
				structurePlotData = new Hashtable();
				list.HandleAction(p => structurePlotData.Set(p.Id, p.Data));
			}
			return structurePlotData;
		}
	}
	#endregion

	#region Methods
	public WorldMapStructurePlotDropDownList() : base(false) { }

	/// <summary>
	/// Hands each structure plot its saved game data.
	/// </summary>
	public void HandleGameData(Hashtable structurePlotData) {
		list.HandleAction(p => p.HandleGameData(structurePlotData.GetHashtable(p.Id)));
	}

	/// <summary>
	/// Starts the new game data of each structure plot.
	/// </summary>
	public void NewGameData() {
		list.HandleAction(p => p.NewGameData());
	}

	/// <summary>
	/// Builds the structure plots; a plot's index in the region sets its price.
	/// </summary>
	public void Build(Transform objectHolder, string parentPath, int regionUnlockedIndex, WorldMapRegion worldMapRegion) {
		for(int i = 0; i < list.Count; i++) {
			list[i].Build(objectHolder, parentPath, regionUnlockedIndex, i, worldMapRegion);
		}
	}

	/// <summary>
	/// Destroys the structure plots.
	/// </summary>
	public void Destroy() {
		list.HandleAction(p => p.Destroy());
	}
	#endregion
}
