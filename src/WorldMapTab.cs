/*
 * A sidebar tab that, when enabled during the interior view game state, switches the world map
 * manager to its interior.
 */
using UnityEngine;

public class WorldMapTab : SidebarTab
{
	#region Public Methods

	public override void Enable()
	{
		base.Enable();

		if(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView))
		{
			RENVEVIAManagerInstance<WorldMapManager>.Instance.SetInterior();
		}
	}

	#endregion
}
