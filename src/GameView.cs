using System.Collections;
using UnityEngine;

/// <summary>
/// Custom component for the game views (world map, interior, street)
/// </summary>
public class GameView : UIObject
{
	#region Properties
	public override UIObject.ObjectTypes ObjectType
	{
		get
		{
			return UIObject.ObjectTypes.GameView;
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Loads this view (sets it in the UIManager); overridden by each view
	/// </summary>
	public virtual IEnumerator Load()
	{
		/* NOTE: Required for overriding; */
		yield break;
	}

	/// <summary>
	/// Clears this view: disables it and unsets it as the current game view
	/// </summary>
	public virtual IEnumerator ClearView()
	{
		RENVEVIAManagerInstance<UIManager>.Instance.Unset(UIObject.ObjectTypes.GameView, UIManager.DisableTypes.Disable);
		yield break;
	}
	#endregion
}
