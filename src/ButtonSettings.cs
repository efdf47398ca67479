/*
 * Holds the colours for one button type and applies them to a button's sprites according to its
 * state. Button finds the entry whose Type matches its own. On each redraw it calls UpdateButton,
 * passing its background, shadow, state and widgets.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonSettings : RENVEVIAClass
{
	[Tooltip("Type of the button settings")]
	[SerializeField]
	[HideInInspector]
	private Button.Types type;

	[SerializeField]
	[HideInInspector]
	[Tooltip("Color of the background")]
	private Color backgroundColor = Color.white;

	[Tooltip("Color of the background shadow")]
	[SerializeField]
	[HideInInspector]
	private Color backgroundShadowColor = Color.white;

	[SerializeField]
	[HideInInspector]
	[Tooltip("Color of the background when inactive")]
	private Color inactiveBackgroundColor = Color.white;

	[SerializeField]
	[Tooltip("Color of the background shadow when inactive")]
	[HideInInspector]
	private Color inactiveBackgroundShadowColor = Color.white;

	[SerializeField]
	[HideInInspector]
	[Tooltip("Color of the background when pressed")]
	private Color pressedBackgroundColor = Color.white;

	[HideInInspector]
	[Tooltip("Color of the background shadow when pressed")]
	[SerializeField]
	private Color pressedBackgroundShadowColor = Color.white;

	public Button.Types Type
	{
		get
		{
			return this.type;
		}
	}

	public void UpdateButton(UISprite backgroundSprite, UISprite backgroundShadowSprite, Button.States buttonState, UIWidget[] uiWidgets)
	{
		// Each case sets the background and shadow colours for that state, skipping any sprite
		// that fails Exists(). It then sets the alpha of every widget: 1 for Active and Pressed
		// and 0.5 for Inactive, so icons look faded while the button is off.
		switch (buttonState)
		{
		case Button.States.Active:
			if (backgroundSprite.Exists())
			{
				backgroundSprite.color = this.backgroundColor;
			}
			if (backgroundShadowSprite.Exists())
			{
				backgroundShadowSprite.color = this.backgroundShadowColor;
			}
			// Widgets are touched only when IsFilled() passes for the array.
			if (uiWidgets.IsFilled())
			{
				foreach (UIWidget uiWidget in uiWidgets)
				{
					uiWidget.alpha = 1f;
				}
			}
			break;
		case Button.States.Inactive:
			if (backgroundSprite.Exists())
			{
				backgroundSprite.color = this.inactiveBackgroundColor;
			}
			if (backgroundShadowSprite.Exists())
			{
				backgroundShadowSprite.color = this.inactiveBackgroundShadowColor;
			}
			if (uiWidgets.IsFilled())
			{
				foreach (UIWidget uiWidget in uiWidgets)
				{
					uiWidget.alpha = 0.5f;
				}
			}
			break;
		case Button.States.Pressed:
			if (backgroundSprite.Exists())
			{
				backgroundSprite.color = this.pressedBackgroundColor;
			}
			if (backgroundShadowSprite.Exists())
			{
				backgroundShadowSprite.color = this.pressedBackgroundShadowColor;
			}
			if (uiWidgets.IsFilled())
			{
				foreach (UIWidget uiWidget in uiWidgets)
				{
					uiWidget.alpha = 1f;
				}
			}
			break;
		}
	}
}
