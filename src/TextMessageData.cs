using System;
using UnityEngine;

/// <summary>
/// A text message with a title and, optionally, confirm and cancel buttons.
/// </summary>
[Serializable]
public class TextMessageData : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Identifier of the message")]
	private string id = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Title of the message")]
	private string title = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Text of the message")]
	private string message = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Does the message have confirm and cancel buttons")]
	private bool hasButtons = false;
	[SerializeField, HideInInspector, Tooltip("Text of the confirm button")]
	private string confirmButtonText = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Text of the cancel button")]
	private string cancelButtonText = string.Empty;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the identifier of the message.
	/// </summary>
	public string Id { get { return id; } }
	/// <summary>
	/// Gets the title of the message.
	/// </summary>
	public string Title { get { return GetLocalizedText("TITLE", title); } }
	/// <summary>
	/// Gets the text of the message.
	/// </summary>
	public string Message { get { return GetLocalizedText("MESSAGE", message); } }
	/// <summary>
	/// Gets a value indicating whether the message has confirm and cancel buttons.
	/// </summary>
	public bool HasButtons { get { return hasButtons; } }
	/// <summary>
	/// Gets the text of the confirm button.
	/// </summary>
	public string ConfirmButtonText { get { return GetLocalizedText("CONFIRM", confirmButtonText); } }
	/// <summary>
	/// Gets the text of the cancel button.
	/// </summary>
	public string CancelButtonText { get { return GetLocalizedText("CANCEL", cancelButtonText); } }
	#endregion

	#region Methods
	/// <summary>
	/// The text of the message's part in the localized messages (its key "ID_PART"), else the default.
	/// </summary>
	private string GetLocalizedText(string part, string defaultText)
	{
		return RENVEVIAManagerInstance<LocalizationManager>.Instance.FindLocalizedObject("UI", "Messages", string.Format("{0}_{1}", id, part), defaultText);
	}
	#endregion
}

/// <summary>
/// Drop down list of text messages.
/// </summary>
[Serializable]
public class TextMessageDataDropDownList : RENVEVIASelectionDropDownList<TextMessageData>
{
	public TextMessageDataDropDownList() : base(false)
	{
	}
}
