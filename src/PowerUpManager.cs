/*
 * Manager that holds the configured power-ups, looks them up by id and ticks each one on every
 * manager update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerUpManager : RENVEVIAManagerInstance<PowerUpManager>
{
    #region Member Variables
    [SerializeField]
    [HideInInspector]
    private PowerUpDropDownList powerUps = new PowerUpDropDownList();
    
    private Dictionary<string,PowerUp> powerUpsDictionary = new Dictionary<string, PowerUp>();
    #endregion

    #region Member Property Accessors and Mutators
    public PowerUpDropDownList PowerUps
    {
        get
        {
            return powerUps;
        }
    }
    #endregion

    #region Manager Methods

    public PowerUp GetPowerUp(string id)
    {
        // The dictionary is filled from the list on first use. Duplicate ids make Add throw, and
        // once it is filled, later list changes are not picked up.
        if (powerUpsDictionary.IsNullOrEmpty())
        {
            foreach (PowerUp powerUp in powerUps.List)
                powerUpsDictionary.Add(powerUp.Id, powerUp);
        }

        // An unknown id makes the indexer throw KeyNotFoundException.
        return powerUpsDictionary[id];
    }

    public override void UpdateManager()
    {
        // Each update advances every power-up's timers and status in list order.
        for (int i = 0; i < powerUps.List.Count; i++)
            powerUps.List[i].HandlePowerUp();
    }

    #endregion
}
