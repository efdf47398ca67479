using System;
using UnityEngine;

/// <summary>
/// A tile of an interior template: free floor, wall or blocked, with an optional object built on it.
/// </summary>
[Serializable]
public class TemplateTile : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Type of the tile")]
	private TileTypes tileType = TileTypes.Free;
	[SerializeField, HideInInspector, Tooltip("Object built on the tile")]
	private GameObject tileObject = null;

	/// <summary>
	/// The built object is not saved with the asset; after a reload the tile no longer knows it.
	/// </summary>
	[NonSerialized]
	private GameObject sceneObject;
	#endregion

	#region Properties
	/// <summary>
	/// Gets a value indicating whether the tile is a wall.
	/// </summary>
	public bool IsWall { get { return tileType.Equals(TileTypes.Wall); } }
	/// <summary>
	/// Gets a value indicating whether items can be placed on the tile.
	/// </summary>
	public bool IsFree { get { return tileType.Equals(TileTypes.Free); } }
	#endregion

	#region Methods
	/// <summary>
	/// Builds the object of the tile.
	/// </summary>
	/// <param name="objectHolder">Holder of the object.</param>
	/// <param name="parentType">Type of the parent, used in the object's name.</param>
	/// <param name="row">Row of the tile.</param>
	/// <param name="column">Column of the tile.</param>
	public void Build(Transform objectHolder, string parentType, int row, int column)
	{
		if (tileObject.IsNullOrEmpty())
		{
			return;
		}

		// The column becomes x and the row becomes z, one unit per tile. Row 2, column 5 with
		// parent type "Level" sits at (5, 0, 2) and is named "[LevelTileObject][2/5]".
		sceneObject = tileObject.InstantiateGameObject(objectHolder, new Vector3(column, 0, row), Vector3.zero, 1f, string.Format("[{0}TileObject][{1}/{2}]", parentType, row, column));
	}

	/// <summary>
	/// Destroys the object of the tile.
	/// </summary>
	public void Destroy()
	{
		if (sceneObject.Exists())
		{
			// DestroyImmediate also works in the editor outside play mode, where Unity refuses
			// Destroy.
			GameObject.DestroyImmediate(sceneObject);
		}
		// Cleared even if the object was already gone, so a second call does nothing.
		sceneObject = null;
	}
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// Types of template tiles.
	/// </summary>
	public enum TileTypes
	{
		Free,
		Wall,
		Blocked
	}
	#endregion
}
