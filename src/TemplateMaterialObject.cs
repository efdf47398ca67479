using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A surface material of a template level (a floor or a wallpaper): its default material and the floor or
/// wallpaper item applied to it.
/// </summary>
[Serializable]
public class TemplateMaterialObject : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Material of the surface before an item is applied")]
	private Material material = null;

	[NonSerialized]
	private ItemObjectSettings materialObject;
	[NonSerialized]
	private Material currentMaterial;
	[NonSerialized]
	private Material sceneMaterial;
	private Hashtable data;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the game data: the identifier of the applied item.
	/// </summary>
	public Hashtable Data
	{
		get
		{
			if (data.IsNullOrEmpty())
			{
				data = new Hashtable();
				data.Set("id", string.Empty);
			}
			return data;
		}
	}
	/// <summary>
	/// Gets the material of the surface: the applied item's material or the default material.
	/// </summary>
	public Material CurrentMaterial { get { return currentMaterial.Exists() ? currentMaterial : material; } }
	/// <summary>
	/// Gets the settings of the applied item.
	/// </summary>
	public ItemObjectSettings MaterialObject { get { return materialObject; } }
	#endregion

	#region Methods
	/// <summary>
	/// Initializes the surface with the material of the built room.
	/// </summary>
	/// <param name="sceneMaterial">Material of the built room.</param>
	public void Initialize(Material sceneMaterial)
	{
		this.sceneMaterial = sceneMaterial;
	}

	/// <summary>
	/// Applies the saved item.
	/// </summary>
	/// <param name="materialData">Saved data.</param>
	public void HandleGameData(Hashtable materialData)
	{
		string id = materialData.Get("id");
		if (string.IsNullOrEmpty(id))
		{
			return;
		}

		ItemObject itemObject = ResourceManager.Instance.GetObject<ItemObject, ItemObjectSettings>(EntityObject.ObjectTypes.Item, id);
		if (itemObject.Exists())
		{
			SetMaterialObject(itemObject);
		}
	}

	/// <summary>
	/// Shows the material of the surface again in the built room.
	/// </summary>
	public void ResetMaterial()
	{
		sceneMaterial.CopyPropertiesFromMaterial(CurrentMaterial);
	}

	/// <summary>
	/// Shows the material of a floor or wallpaper item in the built room and, unless only previewed, applies the item.
	/// </summary>
	/// <param name="itemObject">The floor or wallpaper item.</param>
	/// <param name="previewOnly">If set to <c>true</c> the material is only shown.</param>
	/// <param name="updateObjectives">If set to <c>true</c> replacing the default material counts for the replace objectives.</param>
	public void UpdateMaterial(ItemObject itemObject, bool previewOnly, bool updateObjectives)
	{
		sceneMaterial.CopyPropertiesFromMaterial(GetMaterial(itemObject));
		if (previewOnly)
		{
			return;
		}

		bool isReplaced = materialObject.IsNullOrEmpty();
		SetMaterialObject(itemObject);
		GameData.SaveGameData(GameData.GameDataTypes.WorldMapData, 0.5f);

		if (updateObjectives && isReplaced)
		{
			WorldMapManager.Instance.ActiveInterior.UpdateObjectives(Objective.ObjectiveTypes.Replace, Objective.ObjectiveUpdateTypes.Add, materialObject);
		}
	}

	private void SetMaterialObject(ItemObject itemObject)
	{
		materialObject = itemObject.ItemObjectSettings;
		currentMaterial = GetMaterial(itemObject);
		Data.Set("id", materialObject.Id);
	}

	private static Material GetMaterial(ItemObject itemObject)
	{
		return Array.Find(itemObject.gameObject.GetComponentInChildren<MeshRenderer>(true).sharedMaterials, m => !m.name.Contains("shadow"));
	}
	#endregion
}
