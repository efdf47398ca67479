using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup of the rating currency boost: activates the power-up that boosts the collection of the gems the ratings earn
/// </summary>
public class RatingCurrencyBoostPopup : Popup
{
	#region Fields
	private PowerUp powerUp;

	private Dictionary<RatingCurrencyBoostPopup.ContentModes, GameObject> contentObjects = new Dictionary<RatingCurrencyBoostPopup.ContentModes, GameObject>();
	#endregion

	#region Methods
	/// <summary>
	/// Initialize this instance
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		foreach(RatingCurrencyBoostPopup.ContentModes contentMode in Enum.GetValues(typeof(RatingCurrencyBoostPopup.ContentModes)))
		{
			contentObjects.Add(contentMode, transform.FindChild(string.Format("PopupContent/{0}", contentMode)).gameObject);
		}
	}

	/// <summary>
	/// Shows this popup with the content of the given mode for the power-up
	/// </summary>
	/// <param name="powerUp">Power-up</param>
	/// <param name="contentMode">Content mode</param>
	public void UpdateInformation(PowerUp powerUp, RatingCurrencyBoostPopup.ContentModes contentMode)
	{
		this.powerUp = powerUp;

		RENVEVIAManagerInstance<UIManager>.Instance.Set<RatingCurrencyBoostPopup>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable, UIManager.TransitionTypes.None);

		foreach(KeyValuePair<RatingCurrencyBoostPopup.ContentModes, GameObject> contentObject in contentObjects)
		{
			contentObject.Value.SetActive(contentObject.Key.Equals(contentMode));
		}
	}

	/// <summary>
	/// Activates the power-up: the gems earned by the ratings are collected boosted until it is completed
	/// </summary>
	public void ActivateBoost()
	{
		if(!powerUp.PowerUpStatus.Equals(PowerUp.PowerUpStatuses.IsAvailable))
		{
			return;
		}

		powerUp.PowerUpStatus = PowerUp.PowerUpStatuses.IsActivated;
		RatingsData.EarnedGemsDuringBoostTotal = 0;
		RatingsData.ActivePowerUp = powerUp;

		Close();
	}

	/// <summary>
	/// Ends the completed power-up: the ratings earn gems as before and the power-up cools down
	/// </summary>
	public void HandleBoostCompleted()
	{
		RatingsData.ActivePowerUp = null;
		powerUp.PowerUpStatus = PowerUp.PowerUpStatuses.OnCooldown;
	}
	#endregion

	#region Nested Classes and Enums
	public enum ContentModes
	{
		ActivateContent
	}
	#endregion
}
