using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card of an opened booster pack in the booster pack popup: shows the pack's card back until it is revealed, then the item
/// </summary>
public class BoosterPackItemObjectBadge : ItemObjectBadge
{
	#region Fields
	[SerializeField]
	[Tooltip("Horizontal distance between the cards")]
	private float cardSpacing = 300f;

	private BoosterPackCardObject cardObject;

	private Dictionary<BoosterPackItemObjectBadge.ObjectStates, GameObject> stateObjects = new Dictionary<BoosterPackItemObjectBadge.ObjectStates, GameObject>();

	private BoosterPackItemObjectBadge.ObjectStates objectState = BoosterPackItemObjectBadge.ObjectStates.IsHidden;
	#endregion

	#region Properties
	/// <summary>
	/// State of the card
	/// </summary>
	public BoosterPackItemObjectBadge.ObjectStates ObjectState
	{
		get
		{
			return objectState;
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Initialize this instance
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		foreach(BoosterPackItemObjectBadge.ObjectStates state in Enum.GetValues(typeof(BoosterPackItemObjectBadge.ObjectStates)))
		{
			stateObjects.Add(state, transform.FindChild(state.ToString()).gameObject);
		}

		cardObject = stateObjects[BoosterPackItemObjectBadge.ObjectStates.IsHidden].GetComponent<BoosterPackCardObject>();
		cardObject.Initialize(0, false);
	}

	/// <summary>
	/// Shows the card, hidden, at its place among the cards of the template
	/// </summary>
	/// <param name="boosterPackSettings">Booster pack settings</param>
	/// <param name="boosterPackPreset">Booster pack preset (card look)</param>
	/// <param name="itemObjectSettings">Item on the card</param>
	/// <param name="boosterPackTemplate">Template of the cards shown</param>
	/// <param name="index">Index of the card in the template</param>
	public void UpdateObject(BoosterPackSettings boosterPackSettings, BoosterPackPreset boosterPackPreset, ItemObjectSettings itemObjectSettings, BoosterPackTemplate boosterPackTemplate, int index)
	{
		Enable();

		transform.localPosition = new Vector3((index - (boosterPackTemplate.NumberOfCards - 1) * 0.5f) * cardSpacing, 0f, 0f);

		UpdateState(BoosterPackItemObjectBadge.ObjectStates.IsHidden);

		cardObject.UpdateObject(boosterPackSettings, boosterPackPreset, 0);
		UpdateAppearance(itemObjectSettings);
	}

	/// <summary>
	/// Reveals the item of the card
	/// </summary>
	public void HandleObject()
	{
		UpdateState(BoosterPackItemObjectBadge.ObjectStates.IsRevealed);
	}

	private void UpdateState(BoosterPackItemObjectBadge.ObjectStates objectState)
	{
		this.objectState = objectState;

		foreach(KeyValuePair<BoosterPackItemObjectBadge.ObjectStates, GameObject> stateObject in stateObjects)
		{
			stateObject.Value.SetActive(stateObject.Key.Equals(objectState));
		}
	}
	#endregion

	#region Nested Classes and Enums
	[Flags]
	public enum ObjectStates
	{
		IsHidden = 1 << 0,
		IsRevealed = 1 << 1
	}
	#endregion
}
