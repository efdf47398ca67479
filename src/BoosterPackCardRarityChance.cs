using UnityEngine;
using System;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable]
public class BoosterPackCardRarityChance : RENVEVIAClass
{
	#region Variables
	[SerializeField]
	[HideInInspector]
	private ItemRaritySettings.RaritySettings raritySetting;
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private int numberOfTickets;
	#endregion

	#region Properties
	public ItemRaritySettings.RaritySettings RaritySetting { get { return raritySetting; } set { raritySetting = value; } }
	public int NumberOfTickets { get { return numberOfTickets; } set { numberOfTickets = value; } }
	#endregion

	#region Methods
	public float GetPercentage(int numberOfTicketsTotal)
	{
		return numberOfTickets.IsPositive() ? (float)numberOfTickets / numberOfTicketsTotal * 100.0f : 0.0f;
	}
	#endregion
}
