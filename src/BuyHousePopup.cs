/*
 * Offers a locked structure plot for sale in gems, showing the plot's current quest name and
 * description, a built preview of the structure and its price. UpdateStructurePlot stores the
 * plot, so it must run before HandlePurchase. It also moves the sidebar player info onto this
 * popup's layer, and Disable puts it back on layer 9. A successful transaction unlocks the plot
 * and closes the popup; a failed one leaves the popup open.
 */
using UnityEngine;


public class BuyHousePopup : Popup
{
	WorldMapStructurePlot structurePlot;

	UILabel titleLabel;
	UILabel descriptionLabel;
	StructurePlotObjectPreview structurePlotObjectPreview;
	CurrencyButton buyButton;

	public override void Initialize()
	{
		base.Initialize();

		titleLabel = transform.FindChild("PopupHeader/TitleBar/TitleLabel").GetComponent<UILabel>();
		descriptionLabel = transform.FindChild("PopupContent/DescriptionLabel").GetComponent<UILabel>();
		buyButton = transform.FindChild("PopupContent/BuyButton").GetComponent<CurrencyButton>();

		// A single preview is created here and rebuilt on each UpdateStructurePlot call.
		structurePlotObjectPreview = this.InstantiateUIObject<StructurePlotObjectPreview>(
			UnityEngine.Resources.Load<StructurePlotObjectPreview>("Prefabs/Objects/Popups/Objects/StructurePlotObjectPreview"),
			transform.FindChild("PopupContent/PreviewHolder"),
			"StructurePlotObjectPreview",
			delegate (StructurePlotObjectPreview i) {
				i.Initialize();
			},
			true
		);
	}

	public override void Disable()
	{
		base.Disable();

		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate (SidebarMenu m) {
			m.SetPlayerInfoLayer(9);
		});
	}

	public void UpdateStructurePlot(WorldMapStructurePlot structurePlot)
	{
		this.structurePlot = structurePlot;

		titleLabel.text = structurePlot.Interior.CurrentQuest.DisplayName;
		descriptionLabel.text = structurePlot.Interior.CurrentQuest.Description;
		structurePlotObjectPreview.UpdateObject(structurePlot.StructureObject, delegate (StructurePlotObject o) {
			o.Build(structurePlot.TopGameObject, structurePlot.BottomGameObject, false);
		});
		buyButton.UpdateGraphics(structurePlot.PurchasePrice, true);

		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate (SidebarMenu m) {
			m.SetPlayerInfoLayer(gameObject.layer);
		});
	}

	public void HandlePurchase()
	{
		// The transaction is tagged with "regionId-plotId". The plot unlocks only when
		// HandleTransaction returns true.
		if(RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.HandleTransaction(PlayerCurrency.CurrencyTypes.Gems, structurePlot.PurchasePrice, "purchaseStructurePlot", string.Format("{0}-{1}", structurePlot.WorldMapRegion.Id, structurePlot.Id), "BUILD_STRUCTURE"))
		{
			structurePlot.UnlockStructurePlot(false);
			Close();
		}
	}
}
