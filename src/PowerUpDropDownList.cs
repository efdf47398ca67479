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
            if (powerUpData.IsNullOrEmpty())
            {
                powerUpData = new Hashtable();
                foreach (PowerUp powerUp in list)
                    powerUpData.Set(powerUp.Id, powerUp.Data);
            }

            return powerUpData;
        }
    }
}
