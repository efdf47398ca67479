/*
 * Rarity drop-down list that exports its entries as a Hashtable keyed by rarity number and applies
 * saved data back to the matching entries.
 */
using System.Collections;

[System.Serializable]
public class ItemRaritySettingsDropDownList : RENVEVIASelectionDropDownList<ItemRaritySettings>
{
    private Hashtable rarityData;

    public ItemRaritySettingsDropDownList() : base(true)
    {

    }

    public Hashtable RarityData
    {
        get
        {
            // Built on first access and cached; later changes to the list are not reflected while
            // the cache is non-empty.
            if (rarityData.IsNullOrEmpty())
            {
                rarityData = new Hashtable();
                foreach (ItemRaritySettings setting in list)
                {
                    rarityData.Set((int)setting.RaritySetting, setting.Data);
                }
            }
            return rarityData;
        }
    }

    public void HandleGameData(Hashtable rarityData)
    {
        if (rarityData.IsNullOrEmpty()) return;
        // Keys are matched by their string form, so a saved key of 2 or "2" reaches the entry
        // whose rarity value is 2. Unknown keys are skipped.
        foreach (DictionaryEntry entry in rarityData) list.Find(s => ((int)s.RaritySetting).ToString().Equals(entry.Key.ToString()))?.HandleGameData(entry.Value.ToHashtable());
    }
}
