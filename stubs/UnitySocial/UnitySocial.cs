// Stand-in for the Unity Social SDK's UnitySocial, written from the game's callers: the entry point
// prints when clicked; its events are raised only by a caller (RaiseRewardClaimed, for tests).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The social overlay: its entry point and the rewards claimed in it.
/// </summary>
public static class UnitySocial
{
	#region Fields
	/// <summary>
	/// Whether the entry point's state is kept up to date.
	/// </summary>
	public static bool entryPointUpdatesEnabled;

	private static readonly EntryPointState state = new EntryPointState();

	/// <summary>
	/// Raised when the entry point's state changes.
	/// </summary>
	public static event Action<EntryPointState> EntryPointStateUpdated;

	/// <summary>
	/// Raised when the player claims a reward: reward key to amount.
	/// </summary>
	public static event Action<Dictionary<string, object>> RewardClaimed;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the entry point's current state.
	/// </summary>
	public static EntryPointState entryPointState { get { return UnitySocial.state; } }
	#endregion

	#region Methods
	/// <summary>
	/// Opens the social overlay (prints that it opened).
	/// </summary>
	public static void EntryPointClicked()
	{
		Debug.Log("UnitySocial: entry point clicked");
	}

	/// <summary>
	/// For tests: the player claims a reward (raises RewardClaimed).
	/// </summary>
	public static void RaiseRewardClaimed(Dictionary<string, object> metadata)
	{
		if (UnitySocial.RewardClaimed != null)
		{
			UnitySocial.RewardClaimed(metadata);
		}
	}
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// The state of the entry point.
	/// </summary>
	public class EntryPointState
	{
		/// <summary>
		/// The number of unread notifications.
		/// </summary>
		public int notificationCount;
	}
	#endregion
}
