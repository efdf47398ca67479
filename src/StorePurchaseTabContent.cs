/*
 * Drives the booster pack purchase tab of the store. Initialize builds one clickable pack object
 * per purchasable pack, a pool of card-amount and rarity indicators, and one button per purchase
 * type; Enable then refreshes the packs and shows the remembered selection. UpdateInformation is
 * the shared entry point: it rescales the pack objects to mark the selection and fills in the
 * description, card count, rarity label and purchase buttons for a given pack and tier.
 * boosterPackObjects is built in the same order as the manager's purchasable packs and slots, so
 * selectedBoosterPack indexes all three, and Initialize must run before Enable.
 */
using UnityEngine;

public class StorePurchaseTabContent : StoreTabContent
{
	#region Serialized Variables

	/// <summary>
	/// Multiplier applied to a pack object's BaseScale while it is selected; with the default 1.2 a
	/// base scale of (1,1,1) becomes (1.2,1.2,1.2).
	/// </summary>
	[Tooltip("Scale factor used for the selected object")]
	[SerializeField]
	private float selectedScale = 1.2f;

	#endregion

	#region Private Variables

	private UILabel cardAmountLabel;
	private UIGrid cardAmountGrid;
	private UILabel rarityLabel;
	private UILabel descriptionLabel;
	private UIGrid buttonsGrid;

	/// <summary>
	/// Starts at 0, so Enable needs at least one purchasable pack and one created pack object.
	/// </summary>
	private int selectedBoosterPack;

	private System.Collections.Generic.List<UIObject> cardAmountObjects = new System.Collections.Generic.List<UIObject>();

	private System.Collections.Generic.List<RarityObject> rarityObjects = new System.Collections.Generic.List<RarityObject>();

	/// <summary>
	/// Filled once in Initialize; Dictionary.Add throws on a repeated key, so Initialize runs once
	/// per instance.
	/// </summary>
	private System.Collections.Generic.Dictionary<BoosterPackTier.PurchaseTypes, BoosterPackCurrencyButton> buttonObjects = new System.Collections.Generic.Dictionary<BoosterPackTier.PurchaseTypes, BoosterPackCurrencyButton>();

	private System.Collections.Generic.List<BoosterPackObject> boosterPackObjects = new System.Collections.Generic.List<BoosterPackObject>();

	#endregion

	#region Public Methods

	public override void Initialize()
	{
		base.Initialize();

		descriptionLabel = transform.FindChild("Content/Information/DescriptionLabel").GetComponent<UILabel>();
		buttonsGrid = transform.FindChild("Content/Information/Buttons").GetComponent<UIGrid>();

		// Every enum value needs a child named after it plus "Button" under
		// Content/Information/Buttons, e.g. Gems maps to "GemsButton".
		foreach(BoosterPackTier.PurchaseTypes purchaseType in System.Enum.GetValues(typeof(BoosterPackTier.PurchaseTypes)))
		{
			buttonObjects.Add(purchaseType, transform.FindChild(string.Format("Content/Information/Buttons/{0}Button", purchaseType)).GetComponent<BoosterPackCurrencyButton>());

			buttonObjects[purchaseType].Initialize();
		}

		// Lowers the character by the difference between the UI root's manual and original
		// heights, e.g. 800 against 720 moves it down 80 units.
		transform.FindChild("Character").localPosition -= new Vector3(0, (RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.manualHeight - RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.originalHeight), 0);

		// Packs come first, then the card and rarity pools; all three lists must be filled before
		// Enable or UpdateInformation runs.
		CreateBoosterPackObjects();
		CreateCardAmountObjects();
		CreateRarityObjects();
	}

	public override void Enable()
	{
		base.Enable();

		UpdateBoosterPacks();
		// Passes updateSelected false so the stored index is kept; the tier comes from the pack's
		// current slot.
		UpdateInformation(RENVEVIAManagerInstance<BoosterPackManager>.Instance.PurchasableBoosterPacks[selectedBoosterPack], RENVEVIAManagerInstance<BoosterPackManager>.Instance.BoosterPackSlots[selectedBoosterPack].BoosterPackTier, false, boosterPackObjects[selectedBoosterPack]);
	}

	public void UpdateInformation(BoosterPackSettings boosterPackSettings, int tierIndex = 0, bool updateSelected = true, BoosterPackObject boosterPackObject = null)
	{
		RENVEVIAManagerInstance<TutorialManager>.Instance.ShowTip("FIRST_TIME_PURCHASE_TAB");

		if(updateSelected)
		{
			// IndexOf yields -1 for an object not in the list, so callers passing updateSelected
			// true must pass one of the created pack objects, since Enable later indexes with this
			// value.
			selectedBoosterPack = boosterPackObjects.IndexOf(boosterPackObject);
		}

		foreach(BoosterPackObject bpObject in boosterPackObjects)
		{
			// Only the passed object gets selectedScale and the selected animation; every other
			// pack is reset to its BaseScale.
			bpObject.transform.localScale = bpObject.BaseScale * (bpObject.Equals(boosterPackObject) ? selectedScale : 1);

			bpObject.UpdateAnimation(bpObject.Equals(boosterPackObject));
		}

		// tierIndex must be a valid index into this pack's tiers; UpdateButtons gets the same
		// index.
		BoosterPackTier targetTier = boosterPackSettings.BoosterPackTiers.List[tierIndex];

		descriptionLabel.text = targetTier.GetDescription(boosterPackSettings.Description);

		UpdateCardAmount(boosterPackSettings.NumberOfCards);
		UpdateRarities(boosterPackSettings.AvailableRarities);
		UpdateButtons(boosterPackSettings, tierIndex);
	}

	#endregion

	#region Private Methods

	private void CreateBoosterPackObjects()
	{
		Transform boosterPackContentObject = transform.FindChild("Content/BoosterPacks");

		BoosterPackObject boosterPackObjectResource = Resources.Load<BoosterPackObject>("Prefabs/Objects/BoosterPackObject");

		// Count doubles as the index of the next pack, so slot i pairs with purchasable pack i;
		// BoosterPackSlots needs at least as many entries as PurchasableBoosterPacks.
		while(boosterPackObjects.Count < RENVEVIAManagerInstance<BoosterPackManager>.Instance.PurchasableBoosterPacks.Count)
		{
			BoosterPackSlot targetSlot = RENVEVIAManagerInstance<BoosterPackManager>.Instance.BoosterPackSlots[boosterPackObjects.Count];
			BoosterPackSettings targetSettings = RENVEVIAManagerInstance<BoosterPackManager>.Instance.PurchasableBoosterPacks[boosterPackObjects.Count];

			Vector3 slotPosition = targetSlot.SlotPosition;

			BoosterPackObject boosterPackObject = InstantiateUIObject<BoosterPackObject>(boosterPackObjectResource, boosterPackContentObject, boosterPackObjects.Count.FormatId("BoosterPackObject"), delegate(BoosterPackObject o)
			{
				// targetSlot and targetSettings are declared inside the loop body, so each
				// callback captures its own pack's values.
				o.Initialize(this, boosterPackObjectResource, targetSettings.BoosterPackTiers.List[targetSlot.BoosterPackTier].NumberOfPacks);
			}, false);

			boosterPackObject.transform.localPosition = slotPosition;
			boosterPackObject.BasePosition = slotPosition;
			// Recorded after instantiation so UpdateInformation scales relative to the prefab's
			// own scale.
			boosterPackObject.BaseScale = boosterPackObject.transform.localScale;

			boosterPackObjects.Add(boosterPackObject);

			// A click calls SelectBoosterPack on that pack object through NGUI's method-name
			// EventDelegate.
			boosterPackObject.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(boosterPackObject, "SelectBoosterPack"));
		}
	}

	private void CreateCardAmountObjects()
	{
		cardAmountLabel = transform.FindChild("Content/Information/NumberOfCards/TitleLabel").GetComponent<UILabel>();
		cardAmountGrid = transform.FindChild("Content/Information/NumberOfCards/Grid").GetComponent<UIGrid>();
		// After each grid layout the first card's vertical offset is applied again.
		cardAmountGrid.onReposition += OnRepositionCardGrid;

		int maxNumberOfCards = 0;

		RENVEVIAManagerInstance<BoosterPackManager>.Instance.AvailableBoosterPacks.HandleAction(delegate(BoosterPackSettings b)
		{
			// Folded over every available pack, not only the purchasable ones; the result sets the
			// pool size.
			maxNumberOfCards = b.NumberOfCards.Min(maxNumberOfCards);
		});

		UIObject cardObjectResource = Resources.Load<UIObject>("Prefabs/Objects/Menus/Tabs/StoreTab/StoreTabContent/Objects/CardAmountObject");

		while(cardAmountObjects.Count < maxNumberOfCards)
		{
			UIObject cardObject = InstantiateUIObject<UIObject>(cardObjectResource, cardAmountGrid.transform, cardAmountObjects.Count.FormatId("CardAmountObject"), delegate(UIObject o)
			{
				o.Initialize();
			}, false);

			// Earlier cards get higher depth, e.g. with 5 cards the depths run 30, 29, 28, 27, 26,
			// so each card draws above the ones after it.
			cardObject.GetComponent<UISprite>().depth = 25 + (maxNumberOfCards - cardAmountObjects.Count);

			cardAmountObjects.Add(cardObject);

			// Cards start hidden; UpdateCardAmount shows as many as the current pack has.
			cardObject.Disable();
		}

		// The first card is tilted 4 degrees and shrunk by 2 pixels each way, which needs the pool
		// to hold at least one card.
		cardAmountObjects.First().transform.localEulerAngles = new Vector3(0, 0, 4);
		cardAmountObjects.First().GetComponent<UISprite>().width -= 2;
		cardAmountObjects.First().GetComponent<UISprite>().height -= 2;
	}

	private void CreateRarityObjects()
	{
		rarityLabel = transform.FindChild("Content/Information/NumberOfRarities/TitleLabel").GetComponent<UILabel>();

		UIGrid rarityGrid = transform.FindChild("Content/Information/NumberOfRarities/Grid").GetComponent<UIGrid>();

		RarityObject rarityObjectResource = Resources.Load<RarityObject>("Prefabs/Objects/Menus/Tabs/StoreTab/StoreTabContent/Objects/RarityObject");

		while(rarityObjects.Count < RENVEVIAManagerInstance<ItemManager>.Instance.RaritySettings.List.Count)
		{
			RarityObject rarityObject = InstantiateUIObject<RarityObject>(rarityObjectResource, rarityGrid.transform, rarityObjects.Count.FormatId("RarityObject"), delegate(RarityObject i)
			{
				// rarityObjects.Count is read when the callback runs, so it equals this object's
				// index only if InstantiateUIObject calls it before the Add below.
				i.Initialize(RENVEVIAManagerInstance<ItemManager>.Instance.RaritySettings.List[rarityObjects.Count]);
			}, false);

			rarityObjects.Add(rarityObject);
		}

		// The grid is laid out once here; UpdateRarities only updates each indicator's state.
		rarityGrid.repositionNow = true;
	}

	private void UpdateBoosterPacks()
	{
		for(int i = 0; i < boosterPackObjects.Count; i++)
		{
			BoosterPackSettings boosterPackSettings = RENVEVIAManagerInstance<BoosterPackManager>.Instance.PurchasableBoosterPacks[i];

			int tierIndex = RENVEVIAManagerInstance<BoosterPackManager>.Instance.BoosterPackSlots[i].BoosterPackTier;

			BoosterPackTier targetTier = boosterPackSettings.BoosterPackTiers.List[tierIndex];

			// Pack i is refreshed from the tier index stored in slot i each time the tab is
			// enabled.
			boosterPackObjects[i].UpdateObject(boosterPackSettings, targetTier, tierIndex, false, -1, -1);
		}
	}

	private void UpdateCardAmount(int amount)
	{
		cardAmountLabel.text = string.Format("{0} Cards", amount);

		for(int i = 0; i < cardAmountObjects.Count; i++)
		{
			// Shows the first amount cards, e.g. amount 3 with a pool of 5 enables indices 0 to 2
			// and hides 3 and 4; an amount above the pool size enables all of them while the label
			// still shows the full number.
			if(amount > i)
			{
				cardAmountObjects[i].Enable();
			}
			else
			{
				cardAmountObjects[i].Disable();
			}
		}

		// The layout pass calls OnRepositionCardGrid afterwards, which restores the first card's
		// offset.
		cardAmountGrid.repositionNow = true;
	}

	private void UpdateRarities(System.Collections.Generic.List<ItemRaritySettings.RaritySettings> availableRarities)
	{
		// Treats First as the lowest and Last as the highest rarity, so the list must be non-empty
		// and sorted by enum value.
		string rarityLabelText = RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings(availableRarities.First()).DisplayName;

		// A list as long as the full rarity list is shown as a single range, "first - last".
		if(availableRarities.Count.Equals(RENVEVIAManagerInstance<ItemManager>.Instance.RaritySettings.List.Count))
		{
			rarityLabelText = string.Format("{0} - {1}", rarityLabelText, RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings(availableRarities.Last()).DisplayName);
		}
		else if(!availableRarities.Count.IsSingular())
		{
			// Walks every enum value above the first up to the last. firstFound is false just
			// after a gap, removedCount counts how far the open run reaches past its start, and
			// previousRarity holds the run's latest end until a gap or the last value writes it
			// out, with a comma when removedCount IsSingular and a dash otherwise. E.g. with
			// values 0, 1, 2 and 4: values 1 and 2 extend the run (count 2), the gap at 3 appends
			// " - " and the name of 2, and 4, coming after a gap, appends ", " and its own name.
			int targetRarity = (int)availableRarities.First();
			bool firstFound = true;
			int removedCount = 0;

			string previousRarity = string.Empty;

			while(targetRarity < (int)availableRarities.Last())
			{
				targetRarity++;

				if(availableRarities.Contains((ItemRaritySettings.RaritySettings)targetRarity))
				{
					// A value found right after a gap starts a new run and is always joined with a
					// comma.
					if(!firstFound)
					{
						rarityLabelText = string.Format("{0}, {1}", rarityLabelText, RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings((ItemRaritySettings.RaritySettings)targetRarity).DisplayName);

						firstFound = true;
						removedCount = 0;
					}
					else if(targetRarity.Equals((int)availableRarities.Last()))
					{
						// The last value closes the open run directly, because no later gap is
						// reached to write previousRarity.
						removedCount++;

						rarityLabelText = string.Format("{0}{1}{2}", rarityLabelText, removedCount.IsSingular() ? ", " : " - ", RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings((ItemRaritySettings.RaritySettings)targetRarity).DisplayName);
					}
					else
					{
						removedCount++;

						previousRarity = RENVEVIAManagerInstance<ItemManager>.Instance.GetRaritySettings((ItemRaritySettings.RaritySettings)targetRarity).DisplayName;
					}
				}
				else
				{
					// A gap writes out the pending run end, if any, and makes the next present
					// value start a new run.
					if(!string.IsNullOrEmpty(previousRarity))
					{
						rarityLabelText = string.Format("{0}{1}{2}", rarityLabelText, removedCount.IsSingular() ? ", " : " - ", previousRarity);
						previousRarity = string.Empty;
					}

					firstFound = false;
					removedCount = 0;
				}
			}
		}

		rarityLabel.text = rarityLabelText;

		rarityObjects.HandleAction(delegate(RarityObject o)
		{
			// Each rarity indicator is told whether its setting is in this pack's list.
			o.UpdateObject(availableRarities.Contains(o.RaritySetting));
		});
	}

	private void UpdateButtons(BoosterPackSettings boosterPackSettings, int tierIndex = 0)
	{
		// Picks the tier at position tierIndex; List.Find returns the type's default value if no
		// tier matches.
		BoosterPackTier targetTier = boosterPackSettings.BoosterPackTiers.List.Find(delegate(BoosterPackTier b)
		                                                                            {
			return boosterPackSettings.BoosterPackTiers.List.IndexOf(b).Equals(tierIndex);
		});

		if(targetTier.IsNullOrEmpty())
		{
			foreach(System.Collections.Generic.KeyValuePair<BoosterPackTier.PurchaseTypes, BoosterPackCurrencyButton> buttonObject in buttonObjects)
			{
				buttonObject.Value.Disable();
			}
		}
		else
		{
			foreach(System.Collections.Generic.KeyValuePair<BoosterPackTier.PurchaseTypes, BoosterPackCurrencyButton> buttonObject in buttonObjects)
			{
				if(targetTier.AvailablePurchaseTypes.Contains(buttonObject.Key))
				{
					// When a tier offers both Pearls and Gems, the Pearls button gets
					// disableLabelPortrait and the Gems button gets disableGemPortrait; a tier
					// with only one of them sets neither flag.
					bool disableLabelPortrait = buttonObject.Key.Equals(BoosterPackTier.PurchaseTypes.Pearls) && targetTier.AvailablePurchaseTypes.Contains(BoosterPackTier.PurchaseTypes.Gems);
					bool disableGemPortrait = buttonObject.Key.Equals(BoosterPackTier.PurchaseTypes.Gems) && targetTier.AvailablePurchaseTypes.Contains(BoosterPackTier.PurchaseTypes.Pearls);

					// The two bools before those flags say whether this type is first or last
					// among the tier's available types, e.g. with Pearls then Gems, Pearls is
					// first and Gems is last.
					buttonObject.Value.UpdateButton(boosterPackSettings, targetTier, buttonObject.Key, targetTier.AvailablePurchaseTypes.First().Equals(buttonObject.Key), targetTier.AvailablePurchaseTypes.Last().Equals(buttonObject.Key), disableLabelPortrait, disableGemPortrait);
				}
				else
				{
					buttonObject.Value.Disable();
				}
			}
		}

		// The set of visible buttons may have changed, so the grid is laid out again.
		buttonsGrid.repositionNow = true;
	}

	private void OnRepositionCardGrid()
	{
		// Keeps the x and z set by the grid layout but pins y at -10, which offsets the tilted
		// first card from the rest.
		cardAmountObjects.First().transform.localPosition = new Vector3(cardAmountObjects.First().transform.localPosition.x, -10, cardAmountObjects.First().transform.localPosition.z);
	}

	#endregion
}
