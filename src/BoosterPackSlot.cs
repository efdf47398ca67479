using UnityEngine;
using System;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable]
public class BoosterPackSlot : RENVEVIAClass
{
	#region Enums
	public enum SlotTypes
	{
		Predefined,
		ActiveTheme,
		Random
	}
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private SlotTypes slotType = SlotTypes.Predefined;
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private string boosterPackId;
	#endregion

	#region Variables
	[SerializeField]
	[HideInInspector]
	private int boosterPackTier = 0;
	#endregion

	#region Variables
	[HideInInspector]
	[SerializeField]
	private Vector3 slotPosition = Vector3.zero;
	#endregion

	#region Properties
	public SlotTypes SlotType { get { return slotType; } }
	public string BoosterPackId { get { return boosterPackId; } }
	public int BoosterPackTier { get { return boosterPackTier; } }
	public Vector3 SlotPosition { get { return slotPosition; } }
	#endregion

	#region Settings
	[NonSerialized]
	private BoosterPackSettings boosterPackSettings;
	#endregion

	#region Methods
	public BoosterPackSettings GetBoosterPack(List<BoosterPackSettings> purchasableBoosterPacks)
	{
		if(boosterPackSettings.IsNullOrEmpty())
		{
			switch(slotType)
			{
				case SlotTypes.Predefined:
					boosterPackSettings = BoosterPackManager.Instance.GetBoosterPack(boosterPackId);
					break;
				case SlotTypes.ActiveTheme:
					ThemeEvent shortestActiveThemeEvent = ThemeEventManager.Instance.GetShortestActiveThemeEvent;
					if(shortestActiveThemeEvent.Exists())
					{
						boosterPackSettings = BoosterPackManager.Instance.GetBoosterPack(shortestActiveThemeEvent.Theme);
					}
					break;
			}

			if(boosterPackSettings.IsNullOrEmpty())
			{
				boosterPackSettings = BoosterPackManager.Instance.AvailableBoosterPacks.FindAll(delegate(BoosterPackSettings b) { return !purchasableBoosterPacks.Contains(b) && b.IsActive; }).RandomEntry();
			}
		}
		return boosterPackSettings;
	}
	#endregion
}
