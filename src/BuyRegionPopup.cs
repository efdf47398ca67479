/*
 * Offers a locked world map region for sale in gems, showing its name, description, price and a
 * grid of previews of its structure plots. Initialize creates a fixed pool of previews.
 * UpdateRegion fills one preview per plot and hides the rest, and it must run before
 * HandlePurchase because it stores the region. The sidebar player info is raised to the popup's
 * layer while it is shown, and Disable returns it to layer 9. A successful gem transaction unlocks
 * the region and closes the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


public class BuyRegionPopup : Popup
{
	/// <summary>
	/// Size of the preview pool; plots beyond this count are not previewed.
	/// </summary>
	[HideInInspector] [SerializeField] int maxStructurePlots = 6;

	WorldMapRegion worldMapRegion;

	UILabel titleLabel;
	UILabel descriptionLabel;
	CurrencyButton buyButton;
	UIGrid previewGrid;

	List<StructurePlotObjectPreview> structurePlotObjectPreviews = new List<StructurePlotObjectPreview>();

	public override void Initialize()
	{
		base.Initialize();

		titleLabel = transform.FindChild("PopupHeader/TitleBar/TitleLabel").GetComponent<UILabel>();
		descriptionLabel = transform.FindChild("PopupContent/DescriptionLabel").GetComponent<UILabel>();
		buyButton = transform.FindChild("PopupContent/BuyButton").GetComponent<CurrencyButton>();
		previewGrid = transform.FindChild("PopupContent/PreviewGrid").GetComponent<UIGrid>();

		// Creates the pool once, so later UpdateRegion calls only refill and toggle the existing
		// previews.
		while(structurePlotObjectPreviews.Count < maxStructurePlots)
		{
			StructurePlotObjectPreview structurePlotObjectPreview = this.InstantiateUIObject<StructurePlotObjectPreview>(
				UnityEngine.Resources.Load<StructurePlotObjectPreview>("Prefabs/Objects/Popups/Objects/StructurePlotObjectPreview"),
				previewGrid.transform,
				"StructurePlotObjectPreview",
				delegate (StructurePlotObjectPreview p) {
					p.Initialize();
				},
				true
			);

			structurePlotObjectPreviews.Add(structurePlotObjectPreview);
		}

		previewGrid.repositionNow = true;
	}

	public override void Disable()
	{
		base.Disable();

		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate (SidebarMenu m) {
			m.SetPlayerInfoLayer(9);
		});
	}

	public void UpdateRegion(WorldMapRegion worldMapRegion)
	{
		this.worldMapRegion = worldMapRegion;

		titleLabel.text = worldMapRegion.DisplayName;
		descriptionLabel.text = worldMapRegion.Description;

		for(int i = 0; i < structurePlotObjectPreviews.Count; i ++)
		{
			// A region with 4 plots fills previews 0 to 3 and disables previews 4 and 5.
			if(worldMapRegion.RegionStructurePlots.List.Count > i)
			{
				WorldMapStructurePlot structurePlot = worldMapRegion.RegionStructurePlots.List[i];

				structurePlotObjectPreviews[i].UpdateObject(structurePlot.StructureObject, delegate (StructurePlotObject o) {
					o.Build(structurePlot.TopGameObject, structurePlot.BottomGameObject, false);
				});
				structurePlotObjectPreviews[i].Enable();
			}
			else
			{
				structurePlotObjectPreviews[i].Disable();
			}
		}

		// Repositions again after enabling and disabling previews so the grid closes the gaps left
		// by hidden entries.
		previewGrid.repositionNow = true;

		buyButton.UpdateGraphics(worldMapRegion.PurchasePrice, true);

		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate (SidebarMenu m) {
			m.SetPlayerInfoLayer(gameObject.layer);
		});
	}

	public void HandlePurchase()
	{
		// The region unlocks and the popup closes only when the gem transaction succeeds.
		if(RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.HandleTransaction(PlayerCurrency.CurrencyTypes.Gems, worldMapRegion.PurchasePrice, "purchaseRegion", worldMapRegion.Id, "PURCHASE"))
		{
			worldMapRegion.UnlockRegion(false);
			Close();
		}
	}
}
