using System;
using UnityEngine;

/// <summary>
/// A button of the sidebar menu: its tab, texts, sprites and alternative action.
/// </summary>
[Serializable]
public class SidebarButtonData : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Tab opened by the button")]
	private SidebarMenu.SidebarTabs sidebarTabType = SidebarMenu.SidebarTabs.WorldMapTab;
	[SerializeField, HideInInspector, Tooltip("Text of the button")]
	private string displayName = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Text of the button in its alternative mode")]
	private string alternativeDisplayName = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Key of the text in the localized menus")]
	private string localizedId = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Key of the text in its alternative mode in the localized menus")]
	private string alternativeLocalizedId = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Sprite of the active button")]
	private string activeSprite = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Sprite of the inactive button")]
	private string inactiveSprite = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Sprite of the button in its alternative mode")]
	private string alternativeSprite = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Does the button call a method instead of opening a tab")]
	private bool hasAlternativeAction = false;
	[SerializeField, HideInInspector, Tooltip("Method called instead of opening a tab")]
	private string alternativeAction = string.Empty;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the tab opened by the button.
	/// </summary>
	public SidebarMenu.SidebarTabs SidebarTabType { get { return sidebarTabType; } }
	/// <summary>
	/// Gets the text of the button.
	/// </summary>
	public string DisplayName { get { return displayName; } }
	/// <summary>
	/// Gets the text of the button in its alternative mode.
	/// </summary>
	public string AlternativeDisplayName { get { return alternativeDisplayName; } }
	/// <summary>
	/// Gets the key of the text in the localized menus.
	/// </summary>
	public string LocalizedId { get { return localizedId; } }
	/// <summary>
	/// Gets the key of the text in its alternative mode in the localized menus.
	/// </summary>
	public string AlternativeLocalizedId { get { return alternativeLocalizedId; } }
	/// <summary>
	/// Gets the sprite of the active button.
	/// </summary>
	public string ActiveSprite { get { return activeSprite; } }
	/// <summary>
	/// Gets the sprite of the inactive button.
	/// </summary>
	public string InactiveSprite { get { return inactiveSprite; } }
	/// <summary>
	/// Gets the sprite of the button in its alternative mode.
	/// </summary>
	public string AlternativeSprite { get { return alternativeSprite; } }
	/// <summary>
	/// Gets a value indicating whether the button calls a method instead of opening a tab.
	/// </summary>
	public bool HasAlternativeAction { get { return hasAlternativeAction; } }
	/// <summary>
	/// Gets the method called instead of opening a tab.
	/// </summary>
	public string AlternativeAction { get { return alternativeAction; } }
	#endregion
}
