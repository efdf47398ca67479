using System;
using UnityEngine;

/// <summary>
/// A message of the notification message bar.
/// </summary>
[Serializable]
public class NotificationMessageData : RENVEVIAClass
{
	#region Fields
	[SerializeField, HideInInspector, Tooltip("Identifier of the message")]
	private string id = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Text of the message, a format string")]
	private string message = string.Empty;
	[SerializeField, HideInInspector, Tooltip("Type of the message, shown by its icon")]
	private MessageTypes messageType = MessageTypes.Update;
	[SerializeField, HideInInspector, Tooltip("Background of the message")]
	private BackgroundTypes backgroundType = BackgroundTypes.Default;
	[SerializeField, HideInInspector, Tooltip("Identifier of the sound played with the message")]
	private string audioFileId = "NOTIFICATION";
	[SerializeField, HideInInspector, Tooltip("Time (in s) the message is shown")]
	private float messageTime = 3f;
	[SerializeField, HideInInspector, Tooltip("Is the message replaced by a newer message with the same queue identifier")]
	private bool updateIfNew = false;
	[SerializeField, HideInInspector, Tooltip("Priority of the message in the queue")]
	private int priority = 0;

	[NonSerialized]
	private string formattedMessage;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the identifier of the message.
	/// </summary>
	public string Id { get { return id; } }
	/// <summary>
	/// Gets the text of the message: its text in the localized messages (key "NOTIFICATION_ID"), else its own.
	/// </summary>
	public string Message { get { return RENVEVIAManagerInstance<LocalizationManager>.Instance.FindLocalizedObject("UI", "Messages", string.Format("NOTIFICATION_{0}", id), message); } }
	/// <summary>
	/// Gets or sets the text of the message filled with its parameters.
	/// </summary>
	public string FormattedMessage { get { return formattedMessage; } set { formattedMessage = value; } }
	/// <summary>
	/// Gets the type of the message.
	/// </summary>
	public MessageTypes MessageType { get { return messageType; } }
	/// <summary>
	/// Gets the background of the message.
	/// </summary>
	public BackgroundTypes BackgroundType { get { return backgroundType; } }
	/// <summary>
	/// Gets the identifier of the sound played with the message.
	/// </summary>
	public string AudioFileId { get { return audioFileId; } }
	/// <summary>
	/// Gets the time (in s) the message is shown.
	/// </summary>
	public float MessageTime { get { return messageTime; } }
	/// <summary>
	/// Gets a value indicating whether the message is replaced by a newer message with the same queue identifier.
	/// </summary>
	public bool UpdateIfNew { get { return updateIfNew; } }
	/// <summary>
	/// Gets the priority of the message in the queue.
	/// </summary>
	public int Priority { get { return priority; } }
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// Types of messages; each has an icon child of the same name in the message bar.
	/// </summary>
	public enum MessageTypes
	{
		Update,
		Purchase,
		Reward,
		Objective,
		Rating,
		Warning
	}

	/// <summary>
	/// Backgrounds of messages; each has a background child of the same name in the message bar.
	/// </summary>
	public enum BackgroundTypes
	{
		Default,
		Warning
	}
	#endregion
}

/// <summary>
/// Drop down list of notification messages.
/// </summary>
[Serializable]
public class NotificationMessageDataDropDownList : RENVEVIASelectionDropDownList<NotificationMessageData>
{
	public NotificationMessageDataDropDownList() : base(false)
	{
	}
}
