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
}
