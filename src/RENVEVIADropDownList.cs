/*
 * Concrete serializable drop-down list types for booster-pack settings, each fixing the
 * constructor flag of its base. The rarity-chance list also adds ticket-based queries over its
 * entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BoosterPackCardRarityChanceDropDownList : RENVEVIASelectionDropDownList<BoosterPackCardRarityChance>
{
	public BoosterPackCardRarityChanceDropDownList () : base (true) {}

	public int NumberOfTicketsTotal
	{
		get
		{
			int numberOfTicketsTotal = 0;

			// Sums NumberOfTickets over every entry; an empty list gives 0.
			list.HandleAction (c => { numberOfTicketsTotal += c.NumberOfTickets; });

			return numberOfTicketsTotal;
		}
	}

	public List<ItemRaritySettings.RaritySettings> AvailableRarities
	{
		get
		{
			List<ItemRaritySettings.RaritySettings> availableRarities = new List<ItemRaritySettings.RaritySettings> ();

			// Only rarities with a positive ticket count are offered, so entries set to zero
			// tickets drop out.
			foreach (BoosterPackCardRarityChance boosterPackCardRarityChance in list)
				if (boosterPackCardRarityChance.NumberOfTickets.IsPositive ())
					availableRarities.Add (boosterPackCardRarityChance.RaritySetting);

			return availableRarities;
		}
	}

	public ItemRaritySettings.RaritySettings GetRandomRarity (List<ItemRaritySettings.RaritySettings> availableRarities)
	{
		List<ItemRaritySettings.RaritySettings> boosterPackRaritySettings = new List<ItemRaritySettings.RaritySettings> ();

		// Entries must both be in availableRarities and have positive tickets. Each qualifying
		// rarity goes to Update with the list's current count plus its ticket count, and a random
		// entry of the result is returned, or the first available rarity when nothing qualified.
		foreach (BoosterPackCardRarityChance boosterPackCardRarityChance in list)
			if (availableRarities.Contains (boosterPackCardRarityChance.RaritySetting))
				if (boosterPackCardRarityChance.NumberOfTickets.IsPositive ())
					boosterPackRaritySettings.Update (boosterPackCardRarityChance.RaritySetting, boosterPackRaritySettings.Count + boosterPackCardRarityChance.NumberOfTickets);

		return boosterPackRaritySettings.IsFilled () ? boosterPackRaritySettings.RandomEntry () : availableRarities.First ();
	}
}

[Serializable]
public class BoosterPackCurrencyDropDownList : RENVEVIASelectionDropDownList<BoosterPackCurrency>
{
	public BoosterPackCurrencyDropDownList () : base (false) {}
}

[Serializable]
public class BoosterPackPresetDropDownList : RENVEVIASelectionDropDownList<BoosterPackPreset>
{
	public BoosterPackPresetDropDownList () : base (false) {}
}

[Serializable]
public class BoosterPackSettingsDropDownList : RENVEVIASelectionDropDownList<BoosterPackSettings>
{
	public BoosterPackSettingsDropDownList () : base (false) {}
}

[Serializable]
public class BoosterPackSlotDropDownList : RENVEVIASelectionDropDownList<BoosterPackSlot>
{
	public BoosterPackSlotDropDownList () : base (false) {}
}

[Serializable]
public class BoosterPackStacksDropDownList : RENVEVIASelectionDropDownList<BoosterPackStacks>
{
	public BoosterPackStacksDropDownList () : base (false) {}
}

[Serializable]
public class BoosterPackTierDropDownList : RENVEVIASelectionDropDownList<BoosterPackTier>
{
	public BoosterPackTierDropDownList () : base (false) {}
}
