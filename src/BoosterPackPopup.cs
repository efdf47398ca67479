/*
 * Shows the cards of an opened booster pack page by page, reusing one fixed pool of badge objects
 * for every page. Initialize builds the pool once, sized to the manager's per-template maximum,
 * and stretches the background to fit the screen height. UpdateInformation must run next: it
 * stores the pack, resets currentPage to 0 and fills the badges. Continue reveals the first active
 * badge that is still hidden. When no active badge is hidden, it moves to the next page, or closes
 * the popup once availableCards is no longer positive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


public class BoosterPackPopup : Popup
{
	BoosterPackSettings boosterPackSettings;
	BoosterPackPreset boosterPackPreset;
	List<ItemObjectSettings> boosterPackContent;
	int currentPage;
	List<BoosterPackItemObjectBadge> boosterPackItemObjectBadges = new List<BoosterPackItemObjectBadge>();

	Button continueButton;
	UILabel titleLabel;

	/// <summary>
	/// Cards left from the start of the current page onward. For example, with 7 cards and 5 per
	/// template, page 1 gives 7 - 5 = 2 and page 2 gives -3, which Continue treats as the end.
	/// </summary>
	int availableCards
	{
		get
		{
			return boosterPackSettings.NumberOfCards - (currentPage * RENVEVIAManagerInstance<BoosterPackManager>.Instance.MaxNumberOfCardsInTemplate);
		}
	}

	public override void Initialize()
	{
		base.Initialize();

		continueButton = transform.FindChild("ContinueButton").GetComponent<Button>();
		titleLabel = transform.FindChild("TitleBar/TitleLabel").GetComponent<UILabel>();

		// Grows the tiled background by the extra UI root height, rounded up to whole 128-unit
		// tiles, so 200 extra units gives ceil(1.5625) = 2 tiles, or 256.
		transform.FindChild("BackgroundTilingSprite").GetComponent<UISprite>().height += Mathf.CeilToInt((RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.manualHeight - RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.originalHeight) / 128.0f) * 128;
		// Moves the popup up by half the extra height so it stays centred on the taller root.
		transform.localPosition += new Vector3(0.0f, (RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.manualHeight - RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.originalHeight) * 0.5f, 0.0f);

		CreateCards();
	}

	void CreateCards()
	{
		int maxNumberOfCardsInTemplate = RENVEVIAManagerInstance<BoosterPackManager>.Instance.MaxNumberOfCardsInTemplate;
		BoosterPackItemObjectBadge objectCard = Resources.Load<BoosterPackItemObjectBadge>("Prefabs/Objects/Popups/Objects/BoosterPackItemObjectBadge");
		Transform holderCards = transform.FindChild("Cards");

		// The pool only ever grows to the template maximum, and new badges start disabled until
		// UpdateCards assigns them content.
		while (boosterPackItemObjectBadges.Count < maxNumberOfCardsInTemplate)
		{
			BoosterPackItemObjectBadge badge = InstantiateUIObject<BoosterPackItemObjectBadge>(objectCard, holderCards, boosterPackItemObjectBadges.Count.FormatId("BoosterPackItemObjectBadge", 3), delegate (BoosterPackItemObjectBadge b) {
				b.Initialize();
			}, false);

			boosterPackItemObjectBadges.Add(badge);
			badge.Disable();
		}
	}

	public void UpdateInformation(BoosterPackSettings boosterPackSettings, BoosterPackPreset boosterPackPreset, List<ItemObjectSettings> boosterPackContent)
	{
		this.boosterPackSettings = boosterPackSettings;
		this.boosterPackPreset = boosterPackPreset;
		this.boosterPackContent = boosterPackContent;
		currentPage = 0;

		titleLabel.text = string.Format("Open the {0} Pack", boosterPackSettings.DisplayName);

		UpdateCards(boosterPackSettings, boosterPackPreset, boosterPackContent);
	}

	public void UpdateCards(BoosterPackSettings boosterPackSettings, BoosterPackPreset boosterPackPreset, List<ItemObjectSettings> boosterPackContent)
	{
		// Index into boosterPackContent of this page's first card, so page 1 with 5 per template
		// reads entries 5 onward.
		int startIndex = currentPage * RENVEVIAManagerInstance<BoosterPackManager>.Instance.MaxNumberOfCardsInTemplate;
		int numberOfCards = availableCards.Max(RENVEVIAManagerInstance<BoosterPackManager>.Instance.MaxNumberOfCardsInTemplate);
		BoosterPackTemplate boosterPackTemplate = RENVEVIAManagerInstance<BoosterPackManager>.Instance.GetBoosterPackTemplate(numberOfCards);

		for(int i = startIndex; i < startIndex + boosterPackItemObjectBadges.Count; i++)
		{
			int badgeIndex = i - startIndex;

			// A badge at a position below numberOfCards gets content entry startIndex + position;
			// the leftover badges on a short last page are disabled.
			if(numberOfCards > badgeIndex)
			{
				boosterPackItemObjectBadges[badgeIndex].UpdateObject(boosterPackSettings, boosterPackPreset, boosterPackContent[i], boosterPackTemplate, badgeIndex);
			}
			else
			{
				boosterPackItemObjectBadges[badgeIndex].Disable();
			}
		}
	}

	public void UpdateButtonState(ItemObjectSettings itemObjectSettings)
	{
	}

	public void Continue()
	{
		// Ignores presses while the continue button is inactive.
		if(!continueButton.IsActive)
		{
			return;
		}

		// Only active badges count, so disabled leftovers never block paging.
		BoosterPackItemObjectBadge handleObject = boosterPackItemObjectBadges.Find(b => (b.gameObject.activeSelf && b.ObjectState.Equals(BoosterPackItemObjectBadge.ObjectStates.IsHidden)));

		if(handleObject.Exists())
		{
			handleObject.HandleObject();
		}
		else
		{
			// The page advances only after every visible card on it has been revealed.
			currentPage ++;

			if(availableCards.IsPositive())
			{
				UpdateCards(boosterPackSettings, boosterPackPreset, boosterPackContent);
			}
			else
			{
				Close();
			}
		}
	}
}
