using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// An item a template level places on a tile: the item, its layer on the tile, direction and states.
/// </summary>
[Serializable]
public class TemplateItemObject : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Identifier of the item")]
	private string itemId = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Layer of the item on its tile")]
	private InteriorTile.Layers layer = InteriorTile.Layers.TileObject;
	[SerializeField, HideInInspector, Tooltip("Direction of the item")]
	private EntityObject.Directions direction = EntityObject.Directions.Down;
	[SerializeField, HideInInspector, Tooltip("States of the item")]
	private EntityObject.States states;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the layer of the item on its tile.
	/// </summary>
	public InteriorTile.Layers Layer { get { return layer; } }
	/// <summary>
	/// Gets the states of the item.
	/// </summary>
	public EntityObject.States States { get { return states; } }
	/// <summary>
	/// Gets the item's game data, in the form the item objects save it.
	/// </summary>
	public Hashtable Data
	{
		get
		{
			Hashtable data = new Hashtable();
			data.Set("id", itemId);
			data.Set("direction", (int)direction);
			data.Set("object_states", (int)states);
			return data;
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Gets the settings of the item.
	/// </summary>
	/// <returns>The item object settings.</returns>
	public ItemObjectSettings GetItemObjectSettings()
	{
		return ResourceManager.Instance.GetObject<ItemObjectSettings>(EntityObject.ObjectTypes.Item, itemId);
	}
	#endregion
}
