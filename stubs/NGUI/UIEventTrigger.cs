// Stand-in for NGUI's UIEventTrigger (with the game's own tutorialClickAction), written from the game's callers:
// runs its delegate lists when NGUI's OnPress and OnClick messages reach its object.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs delegates when its object is pressed, released and clicked.
/// </summary>
public class UIEventTrigger : MonoBehaviour
{
	#region Fields
	/// <summary>
	/// Run when the object is pressed.
	/// </summary>
	public List<EventDelegate> onPress = new List<EventDelegate>();

	/// <summary>
	/// Run when the object is released.
	/// </summary>
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	/// <summary>
	/// Run when the object is clicked.
	/// </summary>
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// Run after the onClick delegates, for the tutorial that waits for this click.
	/// </summary>
	[NonSerialized] public Action tutorialClickAction;
	#endregion

	#region Methods
	private void OnPress(bool pressed)
	{
		EventDelegate.Execute(pressed ? this.onPress : this.onRelease);
	}

	private void OnClick()
	{
		EventDelegate.Execute(this.onClick);
		if (this.tutorialClickAction != null)
		{
			this.tutorialClickAction();
		}
	}
	#endregion
}
