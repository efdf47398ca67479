using System;
using UnityEngine;

/// <summary>
/// A button of the settings tab: a check box or an icon button that calls a method or opens an address.
/// </summary>
[Serializable]
public class SettingsButtonData : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Text of the button")]
	private string buttonText = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Key of the text in the localized menus")]
	private string localizedId = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Layout of the button")]
	private LayoutTypes layoutType = LayoutTypes.Icon;
	[SerializeField, HideInInspector, Tooltip("Sprite of the icon")]
	private string iconId = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Action of the button")]
	private ButtonActions buttonAction = ButtonActions.Method;
	[SerializeField, HideInInspector, Tooltip("Method called on click or toggle")]
	private string methodName = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Method called when the button is created")]
	private string initializeMethodName = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Address opened on click")]
	private string url = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Color type of the button")]
	private Button.Types buttonType;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the text of the button.
	/// </summary>
	public string ButtonText { get { return buttonText; } }
	/// <summary>
	/// Gets the key of the text in the localized menus.
	/// </summary>
	public string LocalizedId { get { return localizedId; } }
	/// <summary>
	/// Gets the layout of the button.
	/// </summary>
	public LayoutTypes LayoutType { get { return layoutType; } }
	/// <summary>
	/// Gets the sprite of the icon.
	/// </summary>
	public string IconId { get { return iconId; } }
	/// <summary>
	/// Gets the action of the button.
	/// </summary>
	public ButtonActions ButtonAction { get { return buttonAction; } }
	/// <summary>
	/// Gets the method called on click or toggle.
	/// </summary>
	public string MethodName { get { return methodName; } }
	/// <summary>
	/// Gets the method called when the button is created.
	/// </summary>
	public string InitializeMethodName { get { return initializeMethodName; } }
	/// <summary>
	/// Gets the address opened on click.
	/// </summary>
	public string Url { get { return url; } }
	/// <summary>
	/// Gets the color type of the button.
	/// </summary>
	public Button.Types ButtonType { get { return buttonType; } }
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// Layouts of settings buttons.
	/// </summary>
	public enum LayoutTypes
	{
		Icon,
		CheckBox
	}

	/// <summary>
	/// Actions of settings buttons.
	/// </summary>
	public enum ButtonActions
	{
		Method,
		URL
	}
	#endregion
}
