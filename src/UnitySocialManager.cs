/*
 * Links the Unity Social service to the sidebar and the player's currencies, but only when the
 * build profile's sidebar tabs include the social tab. Initialize subscribes both handlers and
 * turns on entry point updates. Half a second later it passes the current state through the same
 * handler that live updates use, so the exclamation mark is correct from the start. Each claimed
 * reward becomes a notification message and a Pearls grant.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class UnitySocialManager : RENVEVIAManagerInstance<UnitySocialManager>
{
	#region Public Methods

	public override void Initialize()
	{
		base.Initialize();

		if(BuildProfile.Instance.CastawayHomeSettings.SidebarTabs.HasFlag(SidebarMenu.SidebarTabs.SocialTab))
		{
			UnitySocial.EntryPointStateUpdated += HandleEntryPointStateUpdated;
			UnitySocial.RewardClaimed += HandleRewardClaimed;
			UnitySocial.entryPointUpdatesEnabled = true;

			StartCoroutine(LoadInitialState());
		}
	}

	public void OpenUnitySocial()
	{
		UnitySocial.EntryPointClicked();
	}

	public void HandleRewardClaimed(Dictionary<string, object> metadata)
	{
		foreach(KeyValuePair<string, object> reward in metadata)
		{
			// The key names both the message and the grant's source, and the value is converted to
			// a string and parsed as an int, e.g. "50" adds 50 Pearls.
			int amount = reward.Value.ToString().ToInt();
			
			RENVEVIAManagerInstance<UIManager>.Instance.Get<NotificationMessageBar>().SetMessage(reward.Key, new object[]{amount});
			
			RENVEVIAManagerInstance<PlayerManager>.Instance.Currencies.AddCurrency(PlayerCurrency.CurrencyTypes.Pearls, amount, "socialRewardPearls", reward.Key);
		}
	}

	public void HandleEntryPointStateUpdated(UnitySocial.EntryPointState newState)
	{
		// The mark shows only while the notification count IsPositive, and the result goes to
		// every SidebarMenu through HandleAction.
		bool hasNotifications = newState.notificationCount.IsPositive();

		RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate(SidebarMenu s)
		                                                                 {
			s.UpdateExclamationMark(SidebarMenu.SidebarTabs.SocialTab, hasNotifications);
		});
	}

	#endregion

	#region Private Methods

	private IEnumerator LoadInitialState()
	{
		yield return new WaitForSeconds(0.5f);

		HandleEntryPointStateUpdated(UnitySocial.entryPointState);
	}

	#endregion
}
