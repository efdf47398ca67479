/*
 * Floater widget for the power-up named by powerUpId, keeping one child per status in
 * availableStatuses. HandleBoost shows the child for the power-up's current status and refreshes
 * both time labels. ActivateBoost and the completed case hand off to RatingCurrencyBoostPopup.
 */
using System.Collections.Generic;
using UnityEngine;

using PowerUpStatuses = PowerUp.PowerUpStatuses;
using WorldMapFloaterModes = WorldMapFloaterModeButton.WorldMapFloaterModes;
using ContentModes = RatingCurrencyBoostPopup.ContentModes;

public class RatingCurrencyBoostObject : UIObject
{

    [Tooltip("Power up identifier")]
    [SerializeField]
    private string powerUpId = "RATING_CURRENCY_BOOST";

    /// <summary>
    /// Only these three statuses get children. Any other status, such as IsCompleted, leaves every
    /// status child hidden in HandleBoost.
    /// </summary>
    private PowerUpStatuses[] availableStatuses = new PowerUpStatuses[] { PowerUpStatuses.IsAvailable, PowerUpStatuses.IsActivated, PowerUpStatuses.OnCooldown };

    private Dictionary<PowerUpStatuses, GameObject> statusObjects = new Dictionary<PowerUpStatuses, GameObject>();
    private UILabel powerUpTimerLabel;
    private UILabel cooldownTimerLabel;

    /// <summary>
    /// Not cached, so every read in HandleBoost is a fresh lookup through PowerUpManager.
    /// </summary>
    private PowerUp PowerUp { get { return RENVEVIAManagerInstance<PowerUpManager>.Instance.GetPowerUp(powerUpId); } }

    public override void Initialize()
    {
        base.Initialize();

        powerUpTimerLabel = transform.FindChild("IsActivated/TimeLabel").GetComponent<UILabel>();
        cooldownTimerLabel = transform.FindChild("OnCooldown/TimeLabel").GetComponent<UILabel>();

        foreach (PowerUpStatuses status in availableStatuses)
            statusObjects.Add(status, transform.FindChild(status.ToString()).gameObject);
    }

    public void ActivateBoost()
    {
        RENVEVIAManagerInstance<UIManager>.Instance.Get<RatingCurrencyBoostPopup>().UpdateInformation(PowerUp, ContentModes.ActivateContent);
    }

    public void HandleBoost()
    {
        // On completion the popup is told first, and the status loop below still runs in the same
        // call.
        if (PowerUp.PowerUpStatus.Equals(PowerUpStatuses.IsCompleted))
            RENVEVIAManagerInstance<UIManager>.Instance.Get<RatingCurrencyBoostPopup>().HandleBoostCompleted();

        var isPopupActive = RENVEVIAManagerInstance<UIManager>.Instance.IsActive<RatingCurrencyBoostPopup>();

        foreach (var status in statusObjects)
        {
            // A status child shows only when all four hold: the floater is in collect-currency
            // mode, the popup is not active, no tutorial is active, and the key matches the
            // current status.
            RENVEVIATools.UpdateObject(status.Value, WorldMapFloaterModeButton.WorldMapFloaterMode.Equals(WorldMapFloaterModes.CollectCurrencyMode)
                && !isPopupActive && RENVEVIAManagerInstance<TutorialManager>.Instance.ActiveTutorial.IsNullOrEmpty()
                && status.Key.Equals(PowerUp.PowerUpStatus));

            // Both labels are rewritten from the same TimeLeftFormatted on each call, whether or
            // not their child is visible.
            if (status.Key.Equals(PowerUpStatuses.IsActivated))
                powerUpTimerLabel.text = PowerUp.TimeLeftFormatted;
            else if (status.Key.Equals(PowerUpStatuses.OnCooldown))
                cooldownTimerLabel.text = PowerUp.TimeLeftFormatted;
        }
    }

}
