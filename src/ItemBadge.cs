using UnityEngine;

/// <summary>
/// Custom component for the badges of the inventory views (categories, themes, items)
/// </summary>
public class ItemBadge : UIObject
{
	#region Properties
	/// <summary>
	/// State of the badge
	/// </summary>
	public virtual ItemBadge.BadgeStates BadgeState
	{
		get
		{
			return base.gameObject.activeSelf ? ItemBadge.BadgeStates.Active : ItemBadge.BadgeStates.Inactive;
		}
	}
	#endregion

	#region Nested Classes and Enums
	public enum BadgeStates
	{
		Active,
		Inactive,
		IsActive,
		IsInactive,
		IsOccupied
	}
	#endregion
}
