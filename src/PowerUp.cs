/*
 * Serializable power-up definition that moves through available, activated, completed and
 * on-cooldown states. Setting PowerUpStatus stamps timestamps, writes the cooldown start into
 * Data, schedules a player-data save and swaps the notification bar's default message.
 * HandlePowerUp, run on each manager update, measures the seconds since the stored timestamps and
 * moves the status on once the duration or the cooldown has passed. HandleGameData restores a
 * cooldown that is still running from saved data.
 */
using System.Collections;
using UnityEngine;
using System;

[Serializable]
public class PowerUp : RENVEVIAClass
{
    #region Member Variables
    [HideInInspector]
    [SerializeField]
    private string id;

    [HideInInspector]
    [SerializeField]
    private float powerUpDuration;
    [SerializeField]
    [HideInInspector]
    private float powerUpCooldownTime;

    [Flags]
    public enum PowerUpFactors
    {
        /// <summary>
        /// Flag values can be combined, for example Time | Multiplier gives 3.
        /// </summary>
        Time = 1 << 0,
        Multiplier = 1 << 1
    }

    [HideInInspector]
    [SerializeField]
    private PowerUpFactors powerUpFactor;

    public enum PowerUpStatuses
    {
        IsAvailable,
        IsActivated,
        IsCompleted,
        OnCooldown
    }

    [HideInInspector]
    [SerializeField]
    private float time;
    /// <summary>
    /// Recomputed by HandlePowerUp and never saved.
    /// </summary>
    [NonSerialized]
    private float elapsed;
    [NonSerialized]
    private int timeLeft;

    [HideInInspector]
    [SerializeField]
    private float multiplier = 1;

    /// <summary>
    /// Not serialized, so a fresh instance starts as IsAvailable, the enum's zero value.
    /// </summary>
    [NonSerialized]
    private PowerUpStatuses powerUpStatus;

    private Hashtable data = null;

    [HideInInspector]
    [SerializeField]
    private NotificationMessageData messageData = new NotificationMessageData();

    [NonSerialized]
    private string activationTime = string.Empty;
    [NonSerialized]
    private string cooldownTime = string.Empty;
    #endregion

    #region Member Property Accessors and Mutators
    public string Id
    {
        get
        {
            return id;
        }
    }

    public float Time
    {
        get
        {
            return time;
        }
    }

    public float Multiplier
    {
        get
        {
            return multiplier;
        }
    }

    /// <summary>
    /// Each assignment writes cooldown_time into Data and schedules a PlayerData save with a 0.5f
    /// argument.
    /// </summary>
    public string CooldownTime
    {
        set
        {
            cooldownTime = value;
            Data.Set("cooldown_time", cooldownTime);
            GameData.SaveGameData(GameData.GameDataTypes.PlayerData, 0.5f);
        }
    }

    public string TimeLeftFormatted
    {
        get
        {
            // Whole seconds left in the current activation or cooldown, as computed by the last
            // HandlePowerUp call.
            return timeLeft.FormatTime(RENVEVIAIntExtension.TimeNotations.Short);
        }
    }

    public PowerUpStatuses PowerUpStatus
    {
        get
        {
            return powerUpStatus;
        }
        set
        {
            // Activation stamps both the activation start and the cooldown start with the current
            // time and shows this power-up's message. Completion clears the default message.
            // OnCooldown restamps the cooldown start. IsAvailable only stores the value.
            powerUpStatus = value;
            switch (powerUpStatus)
            {
                case PowerUpStatuses.IsActivated:
                    activationTime = RENVEVIATimeData.DateAndTime;
                    CooldownTime = RENVEVIATimeData.DateAndTime;
                    
                    UIManager.Instance.Get<NotificationMessageBar>().DefaultMessageData = messageData;
                    break;

                case PowerUpStatuses.IsCompleted:
                    UIManager.Instance.Get<NotificationMessageBar>().DefaultMessageData = null;
                    break;

                case PowerUpStatuses.OnCooldown:
                    CooldownTime = RENVEVIATimeData.DateAndTime;
                    break;
            }
        }
    }

    public Hashtable Data
    {
        get
        {
            // Created on demand with an empty cooldown_time entry, so a save always contains that
            // key.
            if (data.IsNullOrEmpty())
            {
                data = new Hashtable();
                data.Set("cooldown_time", string.Empty);
            }
            
            return data;
        }
    }
    #endregion

    #region Main Methods
    public void HandleGameData(Hashtable powerUpData)
    {
        if (powerUpData.IsNullOrEmpty())
        {
            RENVEVIATools.LogError("[PowerUp] HandleGameData: GameData with id={0} not found", false, id);
            return;
        }

        // Restores a cooldown only when a timestamp was saved and fewer than powerUpCooldownTime
        // seconds have passed since it. For example, a 60-second cooldown saved 20 seconds ago
        // becomes OnCooldown with about 40 seconds left.
        string cooldownTime = powerUpData.Get("cooldown_time");
        if (cooldownTime.IsFilled() && RENVEVIATimeData.GetSecondsElapsed(cooldownTime, RENVEVIATimeData.DateAndTime) < powerUpCooldownTime)
        {
            // Setting the field directly skips the property's side effects. The CooldownTime
            // setter then stores the original timestamp rather than the current time.
            powerUpStatus = PowerUpStatuses.OnCooldown;
            CooldownTime = cooldownTime;
        }
    }

    public void HandlePowerUp()
    {
        switch (powerUpStatus)
        {
            case PowerUpStatuses.IsActivated:
                // For a duration of 30 with 12.4 seconds elapsed, timeLeft is CeilToInt(17.6) =
                // 18.
                elapsed = RENVEVIATimeData.GetSecondsElapsed(activationTime, RENVEVIATimeData.DateAndTime);
                timeLeft = Mathf.CeilToInt(powerUpDuration - elapsed);
                if (elapsed >= powerUpDuration)
                {
                    // Goes through the property so the notification default is cleared.
                    PowerUpStatus = PowerUpStatuses.IsCompleted;
                }
                break;
            case PowerUpStatuses.OnCooldown:
                // Measured from cooldownTime, which was set at activation or when the cooldown was
                // entered.
                elapsed = RENVEVIATimeData.GetSecondsElapsed(cooldownTime, RENVEVIATimeData.DateAndTime);
                timeLeft = Mathf.CeilToInt(powerUpCooldownTime - elapsed);
                if (elapsed >= powerUpCooldownTime)
                {
                    PowerUpStatus = PowerUpStatuses.IsAvailable;
                    // Clearing the saved timestamp stops a later load from restoring a cooldown
                    // that has finished.
                    CooldownTime = string.Empty;
                }
                break;
        }
    }
    #endregion

}
