/*
 * Wires the edit-mode layer controls to an InteriorView: the two buttons step the view's active
 * layer down or up and do nothing while inactive. UpdateAppearance sets each button's state from
 * the current and available layers, and ViewObject opens an item popup for the object on the
 * view's active tile and layer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InteriorTileLayerSelectObject : UIObject
{
	private Button layerUp;
	private Button layerDown;
	private ItemObjectBadge objectBadge;
	private InteriorView interiorView;

	public void Initialize(InteriorView interiorView)
	{
		this.interiorView = interiorView;
		base.Initialize();
		this.layerUp = base.transform.FindChild("LayerUp").GetComponent<Button>();
		this.layerDown = base.transform.FindChild("LayerDown").GetComponent<Button>();
		this.objectBadge = base.transform.FindChild("ItemObject/ItemObjectBadge").GetComponent<ItemObjectBadge>();
		this.objectBadge.Initialize();
	}

	public void LayerDown()
	{
		if (!this.layerDown.IsActive)
		{
			return;
		}
		this.interiorView.InteriorTileLayerDown();
	}

	public void LayerUp()
	{
		if (!this.layerUp.IsActive)
		{
			return;
		}
		this.interiorView.InteriorTileLayerUp();
	}

	/// <summary>
	/// Up is inactive when no layers are given or the current layer is the last entry, and down
	/// when it is the first entry, so the list's first and last entries are treated as the lowest
	/// and highest layers.
	/// </summary>
	public void UpdateAppearance(ItemObject itemObject, InteriorTile.Layers currentLayer, List<InteriorTile.Layers> availableLayers)
	{
		this.layerUp.UpdateState((!availableLayers.IsFilled() || currentLayer.Equals(availableLayers.Last()) ? Button.States.Inactive : Button.States.Active));
		this.layerDown.UpdateState((!availableLayers.IsFilled() || currentLayer.Equals(availableLayers.First()) ? Button.States.Inactive : Button.States.Active));
		this.objectBadge.UpdateAppearance(itemObject);
	}

	/// <summary>
	/// Reads the active tile from the view each time, so a tile must be selected before this is
	/// called.
	/// </summary>
	public void ViewObject()
	{
		ItemObject itemObject = this.interiorView.ActiveInteriorTile.GetItemObject(this.interiorView.ActiveInteriorTileLayer);
		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<ItemPopupMessage>(p => p.UpdateAppearance(itemObject, ItemPopupMessage.ButtonTypes.RemoveButton | ItemPopupMessage.ButtonTypes.StoreButton));
	}
}
