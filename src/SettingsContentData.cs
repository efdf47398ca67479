using System;
using UnityEngine;

/// <summary>
/// A content block of the settings tab: its title and buttons.
/// </summary>
[Serializable]
public class SettingsContentData : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Type of the content")]
	private ContentTypes contentType = ContentTypes.Audio;
	[SerializeField, HideInInspector, Tooltip("How the title is shown")]
	private TitleModes titleMode = TitleModes.Show;
	[SerializeField, HideInInspector, Tooltip("Title of the content")]
	private string contentText = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Key of the title in the localized menus")]
	private string localizedId = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Buttons of the content")]
	private SettingsButtonDataDropDownList settingsButtons = new SettingsButtonDataDropDownList();
	#endregion

	#region Properties
	/// <summary>
	/// Gets the type of the content.
	/// </summary>
	public ContentTypes ContentType { get { return contentType; } }
	/// <summary>
	/// Gets how the title is shown.
	/// </summary>
	public TitleModes TitleMode { get { return titleMode; } }
	/// <summary>
	/// Gets the title of the content.
	/// </summary>
	public string ContentText { get { return contentText; } }
	/// <summary>
	/// Gets the key of the title in the localized menus.
	/// </summary>
	public string LocalizedId { get { return localizedId; } }
	/// <summary>
	/// Gets the buttons of the content.
	/// </summary>
	public SettingsButtonDataDropDownList SettingsButtons { get { return settingsButtons; } }
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// Types of settings contents; a column of the settings tab holds a combination of them.
	/// </summary>
	[Flags]
	public enum ContentTypes
	{
		Audio = 1,
		Language = 2,
		Purchases = 4,
		Links = 8
	}

	/// <summary>
	/// How the title of a content is shown.
	/// </summary>
	public enum TitleModes
	{
		Hide,
		Ignore,
		Show
	}
	#endregion
}
