using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Indicator on the selected interior tile, showing whether the item may be moved or placed there
/// </summary>
public class InteriorTileIndicatorObject : UIObject
{
	#region Fields
	private Dictionary<InteriorTileIndicatorObject.IndicationTypes, GameObject> indicationObjects = new Dictionary<InteriorTileIndicatorObject.IndicationTypes, GameObject>();
	#endregion

	#region Methods
	/// <summary>
	/// Initialize this instance; the indicator is hidden until a tile is selected
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		foreach(InteriorTileIndicatorObject.IndicationTypes indicationType in Enum.GetValues(typeof(InteriorTileIndicatorObject.IndicationTypes)))
		{
			indicationObjects.Add(indicationType, transform.FindChild(indicationType.ToString()).gameObject);
		}

		UpdateIndicator(InteriorTileIndicatorObject.IndicationTypes.PlacementAllowed);
		Disable();
	}

	/// <summary>
	/// Shows the indication of the given type
	/// </summary>
	/// <param name="indicationType">Indication type</param>
	public void UpdateIndicator(InteriorTileIndicatorObject.IndicationTypes indicationType)
	{
		foreach(KeyValuePair<InteriorTileIndicatorObject.IndicationTypes, GameObject> indicationObject in indicationObjects)
		{
			indicationObject.Value.SetActive(indicationObject.Key.Equals(indicationType));
		}
	}
	#endregion

	#region Nested Classes and Enums
	public enum IndicationTypes
	{
		MoveAllowed,
		PlacementAllowed,
		PlacementDenied
	}
	#endregion
}
