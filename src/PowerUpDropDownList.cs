/*
 * Serializable PowerUp list that maps each power-up's id to its Data table for saving, and routes
 * loaded entries back to the matching power-ups.
 */
using System;
using System.Collections;

[Serializable]
public class PowerUpDropDownList : RENVEVIASelectionDropDownList<PowerUp>
{
    public PowerUpDropDownList() : base(false)
    {
    }

    private Hashtable powerUpData;
    public Hashtable PowerUpData
    {
        get
        {
            // The values are the power-ups' own Data table references, so changes to them show up
            // in this table.
            if (powerUpData.IsNullOrEmpty())
            {
                powerUpData = new Hashtable();
                foreach (PowerUp powerUp in list)
                    powerUpData.Set(powerUp.Id, powerUp.Data);
            }

            return powerUpData;
        }
    }

    public void HandleGameData(Hashtable powerUpData)
    {
        if (powerUpData.IsNullOrEmpty()) return;
        // Each saved key is matched by id. Keys with no matching power-up are skipped through the
        // null-conditional call.
        foreach (DictionaryEntry entry in powerUpData) list.Find(p => p.Id.Equals(entry.Key.ToString()))?.HandleGameData(entry.Value.ToHashtable());
    }
}
