using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of tiles of a template grid.
/// </summary>
/// <typeparam name="T">Type of the tiles.</typeparam>
[Serializable]
public class TileRow<T> : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Tiles of the row")]
	protected List<T> tiles = new List<T>();
	#endregion

	#region Properties
	/// <summary>
	/// Gets the tiles of the row.
	/// </summary>
	public List<T> Tiles { get { return tiles; } }
	#endregion
}
