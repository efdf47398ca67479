using System;
using UnityEngine;

/// <summary>
/// Template of the booster pack popup: the number of cards shown on one page.
/// </summary>
[Serializable]
public class BoosterPackTemplate : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Number of cards of the template")]
	private int numberOfCards = 1;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the number of cards of the template.
	/// </summary>
	public int NumberOfCards { get { return numberOfCards; } }
	#endregion
}
