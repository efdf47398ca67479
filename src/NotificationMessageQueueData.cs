using System;

/// <summary>
/// A notification message waiting in the queue of the message bar.
/// </summary>
public class NotificationMessageQueueData : RENVEVIAClass
{
	#region Fields
	private NotificationMessageData notificationMessageData;
	private string message;
	private string queuedMessageId = string.Empty;
	private DateTime timeQueued;
	#endregion

	#region Constructors
	/// <summary>
	/// Initializes a new instance of the <see cref="NotificationMessageQueueData"/> class.
	/// </summary>
	/// <param name="notificationMessageData">Message data.</param>
	/// <param name="parameters">Parameters of the message text.</param>
	public NotificationMessageQueueData(NotificationMessageData notificationMessageData, object[] parameters)
	{
		this.notificationMessageData = notificationMessageData;
		this.message = parameters.IsFilled() ? string.Format(notificationMessageData.Message, parameters) : notificationMessageData.Message;
		this.timeQueued = DateTime.Now;
	}
	#endregion

	#region Properties
	/// <summary>
	/// Gets the message data.
	/// </summary>
	public NotificationMessageData NotificationMessageData { get { return notificationMessageData; } }
	/// <summary>
	/// Gets the text of the message filled with its parameters.
	/// </summary>
	public string Message { get { return message; } }
	/// <summary>
	/// Gets or sets the queue identifier: a newer message with the same identifier replaces this one.
	/// </summary>
	public string QueuedMessageId { get { return queuedMessageId; } set { queuedMessageId = value; } }
	/// <summary>
	/// Gets the time the message was queued.
	/// </summary>
	public DateTime TimeQueued { get { return timeQueued; } }
	#endregion
}
