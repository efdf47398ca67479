/*
 * Drives a button's look from two values, its state and its colour type. Each state owns a list of
 * child objects, and every redraw shows only the current state's objects. It then asks the
 * UIManager's ButtonSettings entry with the same type to recolour the sprites and fade the
 * widgets. UpdateType and UpdateState store a value and redraw; OnEnable builds the
 * state-to-content map once and then redraws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Button : UIObject
{
	/// <summary>
	/// When set, the button applies its look once and then removes this component; see the end of
	/// UpdateGraphics.
	/// </summary>
	[SerializeField]
	private bool isStatic;

	[Tooltip("Color type of the button")]
	[SerializeField]
	protected Button.Types type;

	[SerializeField]
	[Tooltip("Background of the button")]
	private UISprite background;

	[SerializeField]
	[Tooltip("Background shadow of the button")]
	protected UISprite backgroundShadow;

	[SerializeField]
	[Tooltip("Icon UIWidget")]
	protected UIWidget[] uiWidgets;

	protected Button.States state;

	[SerializeField]
	[Tooltip("Active content")]
	private List<GameObject> activeContent = new List<GameObject>();

	[Tooltip("Inactive content")]
	[SerializeField]
	private List<GameObject> inactiveContent = new List<GameObject>();

	[Tooltip("Pressed content")]
	[SerializeField]
	private List<GameObject> pressedContent = new List<GameObject>();

	/// <summary>
	/// Filled in OnEnable from the three serialized lists, which are held by reference, so later
	/// edits to those lists show up here.
	/// </summary>
	private Dictionary<Button.States,List<GameObject>> statesContent = new Dictionary<Button.States, List<GameObject>>();

	public bool IsActive
	{
		get
		{
			return this.state.Equals(Button.States.Active);
		}
	}

	private void OnEnable()
	{
		// The guard keeps a second OnEnable from adding the same keys again, which Dictionary.Add
		// would reject with an exception.
		if (this.statesContent.IsNullOrEmpty())
		{
			this.statesContent.Add(Button.States.Active, this.activeContent);
			this.statesContent.Add(Button.States.Inactive, this.inactiveContent);
			this.statesContent.Add(Button.States.Pressed, this.pressedContent);
		}
		this.UpdateGraphics();
	}

	public void UpdateType(Button.Types type)
	{
		this.type = type;
		this.UpdateGraphics();
	}

	public void UpdateState(Button.States state)
	{
		this.state = state;
		this.UpdateGraphics();
	}

	public void ResizeButton(int buttonWidth)
	{
		if (this.background.Exists())
		{
			this.background.width = buttonWidth;
		}
		if (this.backgroundShadow.Exists())
		{
			this.backgroundShadow.width = buttonWidth;
		}
		BoxCollider boxCollider = base.GetComponent<BoxCollider>();
		// Only the collider's x size follows the new width; y and z keep their current values.
		boxCollider.size = new Vector3((float)buttonWidth, boxCollider.size.y, boxCollider.size.z);
	}

	protected virtual void UpdateGraphics()
	{
		using (Dictionary<Button.States, List<GameObject>>.Enumerator enumerator = this.statesContent.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<Button.States, List<GameObject>> stateContent = enumerator.Current;
				// A content object stays active only if its list's key equals the current state,
				// e.g. in Pressed only the pressedContent objects are on.
				stateContent.Value.HandleAction(delegate(GameObject c)
				{
					c.SetActive(stateContent.Key.Equals(this.state));
				});
			}
		}
		base.HandleManagerMethod<UIManager>(delegate(UIManager u)
		{
			// The settings entry is looked up on every redraw by matching its Type to this
			// button's type.
			u.ButtonSettings.List.Find((ButtonSettings c) => c.Type.Equals(this.type)).UpdateButton(this.background, this.backgroundShadow, this.state, this.uiWidgets);
		});
		// A static button keeps the colours just applied, but it drops its sprite references and
		// destroys this component at once, so no later redraw goes through it.
		if (this.isStatic)
		{
			this.background = null;
			this.backgroundShadow = null;
			UnityEngine.Object.DestroyImmediate(this);
		}
	}

	public enum States
	{
		Active,
		Inactive,
		Pressed
	}

	public enum Types
	{
		LightBlueButton,
		RedButton,
		GreenButton,
		YellowButton,
		OrangeButton,
		FacebookButton
	}
}
