using System;
using UnityEngine;

/// <summary>
/// The scenery objects of a world map season or region.
/// </summary>
[Serializable]
public class WorldMapObjectDropDownList : RENVEVIASelectionDropDownList<WorldMapObject> {

	#region Methods
	public WorldMapObjectDropDownList() : base(false) { }

	/// <summary>
	/// Builds the objects.
	/// </summary>
	public void Build(Transform objectHolder, string parentPath) {
		list.HandleAction(o => o.Build(objectHolder, parentPath));
	}

	/// <summary>
	/// Destroys the objects.
	/// </summary>
	public void Destroy() {
		list.HandleAction(o => o.Destroy());
	}
	#endregion
}
