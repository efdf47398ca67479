using System;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable]
public class BoosterPackCurrency : RENVEVIAClass
{
	#region Variables
	[UnityEngine.SerializeField]
	[UnityEngine.HideInInspector]
	private PlayerCurrency.CurrencyTypes currencyType;
	#endregion

	#region Variables
	[UnityEngine.SerializeField]
	[UnityEngine.HideInInspector]
	private int currencyAmount;
	#endregion

	#region Properties
	public PlayerCurrency.CurrencyTypes CurrencyType { get { return currencyType; } }
	public int CurrencyAmount { get { return currencyAmount; } }
	#endregion
}
