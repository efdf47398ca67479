/*
 * Shows a top bar that plays queued notifications one by one and otherwise shows a lasting default
 * message. Messages are found by Id in a serialized list, wrapped in queue entries, kept sorted by
 * priority and then queue time, and adding one asks the UIManager to show the bar. Enable starts
 * HandleMessage, which shows each entry for its MessageTime or until CloseMessage, swaps in a
 * newer entry with the same QueuedMessageId when allowed, and falls back to the default when the
 * queue is empty. When neither exists the coroutine ends and closes the bar; Disable stops it
 * early. Initialize must run first, as it caches the label, icons and backgrounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Custom component for notification message bars
/// </summary>
public class NotificationMessageBar : NotificationMessage {
    /// <summary>
    /// Message definitions searched by Id in SetMessage and SetDefaultMessage.
    /// </summary>
    [SerializeField][HideInInspector]
    private NotificationMessageDataDropDownList notificationMessages = new NotificationMessageDataDropDownList();

    /// <summary>
    /// Pending entries, re-sorted after each add so First() is the highest priority; SetNextMessage
    /// removes the entry it shows.
    /// </summary>
    private List<NotificationMessageQueueData> currentMessageQueue = new List<NotificationMessageQueueData>();
    /// <summary>
    /// Shown whenever the queue is empty; when null, the bar closes once the queue drains.
    /// </summary>
    private NotificationMessageData defaultMessageData = null;
    /// <summary>
    /// One child object per enum value, found in Initialize; SetMessageData leaves only the one
    /// matching the message active.
    /// </summary>
    private Dictionary<NotificationMessageData.MessageTypes, GameObject> iconObjects = new Dictionary<NotificationMessageData.MessageTypes, GameObject>();
    private Dictionary<NotificationMessageData.BackgroundTypes, GameObject> backgroundObjects = new Dictionary<NotificationMessageData.BackgroundTypes, GameObject>();
    /// <summary>
    /// Set by CloseMessage to end the queued message on display early; HandleMessage clears it
    /// after each message.
    /// </summary>
    private bool closeMessage = false;

    private UILabel messageLabel = null;

    /// <summary>
    /// Handle of the running HandleMessage coroutine, kept so Disable can stop it.
    /// </summary>
    private Coroutine handleMessage = null;

    public NotificationMessageData DefaultMessageData {
        set {
            // Copies Message into FormattedMessage so the default can be shown without parameters,
            // and asks the UIManager to show the bar if it is hidden. Setting null only clears it.
            defaultMessageData = value;

            if (defaultMessageData.Exists()) {
                defaultMessageData.FormattedMessage = defaultMessageData.Message;
            }

            if (defaultMessageData.Exists() && !gameObject.activeSelf) {
                RENVEVIAManagerInstance<UIManager>.Instance.Set<NotificationMessageBar>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable);
            }
        }
    }

    /// <summary>
    /// Initialize this instance
    /// </summary>
    public override void Initialize() {
        base.Initialize();

        messageLabel = transform.FindChild("Anchor_Top/MessageBox/MessageLabel").GetComponent<UILabel>();

        // Each enum value needs a child of the same name, e.g. Icons/Update for
        // MessageTypes.Update.
        foreach (NotificationMessageData.MessageTypes iconType in System.Enum.GetValues(typeof(NotificationMessageData.MessageTypes))) {
            iconObjects.Add(iconType, transform.FindChild(string.Format("Anchor_Top/MessageBox/Icons/{0}", iconType)).gameObject);
        }

        foreach (NotificationMessageData.BackgroundTypes backgroundType in System.Enum.GetValues(typeof(NotificationMessageData.BackgroundTypes))) {
            // Background children carry a BackgroundSprite suffix, e.g. DefaultBackgroundSprite
            // for BackgroundTypes.Default.
            backgroundObjects.Add(backgroundType, transform.FindChild(string.Format("Anchor_Top/MessageBox/Backgrounds/{0}BackgroundSprite", backgroundType)).gameObject);
        }
    }

    /// <summary>
    /// Sets the message data with a queued Id
    /// </summary>
    /// <param name="queuedMessageId">Queued message Id</param>
    /// <param name="currentMessageId">Message Id</param>
    /// <param name="parameters">Parameters</param>
    public void SetMessageWithQueueId(string currentMessageId, string queuedMessageId, params object[] parameters) {
        // Queues the message and tags the entry with queuedMessageId, which HandleMessage uses to
        // replace a showing message with a newer one; an unknown Id queues nothing.
        NotificationMessageQueueData queuedMessageData = SetMessage(currentMessageId, parameters);

        if (queuedMessageData.Exists()) {
            queuedMessageData.QueuedMessageId = queuedMessageId;
        }
    }

    /// <summary>
    /// Sets the default message
    /// </summary>
    /// <param name="currentMessageId">Current message Id</param>
    public void SetDefaultMessage(string currentMessageId, params object[] parameters) {
        NotificationMessageData messageData = notificationMessages.List.Find((m) => {
            return m.Id.Equals(currentMessageId);
        });

        // An unknown Id or the default already set does nothing, so parameters are not reapplied
        // to the current default. Otherwise the setter copies the plain text and parameters then
        // overwrite it, e.g. "{0} gems" with 5 gives "5 gems".
        if (messageData.Exists() && !messageData.Equals(defaultMessageData)) {
            DefaultMessageData = messageData;
            if (parameters.IsFilled()) {
                defaultMessageData.FormattedMessage = string.Format(defaultMessageData.Message, parameters);
            }
        }
    }

    /// <summary>
    /// Sets the message data
    /// </summary>
    /// <param name="currentMessageId">Current message Id</param>
    /// <param name="parameters">Parameters</param>
    public NotificationMessageQueueData SetMessage(string currentMessageId, params object[] parameters) {
        NotificationMessageQueueData queuedMessageData = null;
        NotificationMessageData messageData = notificationMessages.List.Find((m) => {
            return m.Id.Equals(currentMessageId);
        });

        // An unknown Id returns null and queues nothing.
        if (messageData.Exists()) {
            queuedMessageData = SetMessage(messageData, parameters);
        }

        return queuedMessageData;
    }

    /// <summary>
    /// Sets the message data
    /// </summary>
    /// /// <param name="messageData">Message data</param>
    /// <param name="parameters">Parameters</param>
    public NotificationMessageQueueData SetMessage(NotificationMessageData messageData, params object[] parameters) {
        NotificationMessageQueueData queuedMessageData = null;

        // Each call makes a new entry, even for an Id already queued, and sorts it in at once.
        queuedMessageData = new NotificationMessageQueueData(messageData, parameters);
        currentMessageQueue.Add(queuedMessageData);
        currentMessageQueue.Sort(SortByPriority);

        // While the component is disabled the UIManager is asked to show the bar, and its Enable
        // starts processing the queue.
        if (!enabled) {
            RENVEVIAManagerInstance<UIManager>.Instance.Set<NotificationMessageBar>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable);
        }

        return queuedMessageData;
    }

    /// <summary>
    /// Sets the next message and starts the timer
    /// </summary>
    private NotificationMessageQueueData SetNextMessage(NotificationMessageQueueData targetMessage = null) {
        // Without a target it takes the queue head; a target found by HandleMessage may sit
        // anywhere in the queue. Removing it before display keeps it from showing twice.
        NotificationMessageQueueData currentMessage = targetMessage ?? currentMessageQueue.First();

        currentMessageQueue.SafelyRemove(currentMessage);
        SetMessageData(currentMessage);

        return currentMessage;
    }

    /// <summary>
    /// Sets the message data
    /// </summary>
    /// <param name="messageQueueData">Message queue data</param>
    private void SetMessageData(NotificationMessageQueueData messageQueueData) {
        // Shows the entry's Message text with its definition's type, background and audio.
        SetMessageData(messageQueueData.Message, messageQueueData.NotificationMessageData.MessageType, messageQueueData.NotificationMessageData.BackgroundType, messageQueueData.NotificationMessageData.AudioFileId);
    }

    /// <summary>
    /// Updates the message with current data
    /// </summary>
    public void UpdateMessageData(params object[] parameters) {
        // Needs a default message. It reformats from the raw Message and shows the text at once,
        // even over a queued message; later default redraws use the same text.
        defaultMessageData.FormattedMessage = string.Format(defaultMessageData.Message, parameters);

        SetMessageData(defaultMessageData.FormattedMessage, defaultMessageData.MessageType, defaultMessageData.BackgroundType, defaultMessageData.AudioFileId);
    }

    /// <summary>
    /// Sets the message data
    /// </summary>
    /// <param name="message">Message</param>
    /// <param name="messageType">Message type</param>
    /// <param name="backgroundType">Background type</param>
    /// <param name="audioFileId">Audio file Id</param>
    private void SetMessageData(string message, NotificationMessageData.MessageTypes messageType = NotificationMessageData.MessageTypes.Update, NotificationMessageData.BackgroundTypes backgroundType = NotificationMessageData.BackgroundTypes.Default, string audioFileId = "NOTIFICATION") {
        messageLabel.text = message;

        // Only the icon and background matching the given types stay active.
        foreach (KeyValuePair<NotificationMessageData.MessageTypes, GameObject> iconObject in iconObjects) {
            iconObject.Value.SetActive(messageType.Equals(iconObject.Key));
        }

        foreach (KeyValuePair<NotificationMessageData.BackgroundTypes, GameObject> backgroundObject in backgroundObjects) {
            backgroundObject.Value.SetActive(backgroundType.Equals(backgroundObject.Key));
        }

        // Audio plays only when an AudioManager exists and the id is non-empty, so an empty id
        // shows the message silently.
        if (RENVEVIAManagerInstance<AudioManager>.Instance.Exists() && !string.IsNullOrEmpty(audioFileId)) {
            RENVEVIAManagerInstance<AudioManager>.Instance.PlayAudio(audioFileId, false);
        }
    }

    /// <summary>
    /// Enables this instance
    /// </summary>
    public override void Enable() {
        // Starts the loop only when there is something to show; otherwise the bar closes at once.
        if (defaultMessageData.Exists() || currentMessageQueue.IsFilled()) {
            base.Enable();

            handleMessage = StartCoroutine(HandleMessage());
        } else {
            Close();
        }
    }

    /// <summary>
    /// Disables this instance
    /// </summary>
    public override void Disable() {
        // Stops the loop so it cannot keep changing a hidden bar.
        if (handleMessage.Exists()) {
            StopCoroutine(handleMessage);
            handleMessage = null;
        }

        base.Disable();
    }

    /// <summary>
    /// Handles the current message
    /// </summary>
    /// <returns></returns>
    private IEnumerator HandleMessage() {
        float elapsed = 0;
        float messageTime = 0;
        bool defaultMessageActive = false;
        NotificationMessageData currentDefaultMessageData = null;

        // Each pass shows either the queue head or, with an empty queue, the default message; the
        // loop runs while either exists.
        while (defaultMessageData.Exists() || currentMessageQueue.IsFilled()) {
            if (currentMessageQueue.IsFilled()) {
                // Leaving default mode makes the default redraw once the queue empties again.
                if (defaultMessageActive) {
                    defaultMessageActive = false;
                }

                NotificationMessageQueueData currentMessage = SetNextMessage(null);

                elapsed = 0;
                messageTime = Time.time;

                // Ends after MessageTime seconds of Time.time or when CloseMessage sets the flag;
                // MessageTime 3 shown at 10.0 ends on the first frame Time.time reaches 13.0.
                while (!closeMessage && elapsed < currentMessage.NotificationMessageData.MessageTime) {
                    // If the showing message allows UpdateIfNew and has a QueuedMessageId, a
                    // queued entry with the same id replaces it and restarts the timer, so a run
                    // of updates shows the latest without waiting out each one.
                    if (currentMessageQueue.IsFilled() && currentMessage.NotificationMessageData.UpdateIfNew && !string.IsNullOrEmpty(currentMessage.QueuedMessageId)) {
                        NotificationMessageQueueData newMessage = currentMessageQueue.Find((c) => {
                            return c.QueuedMessageId.Equals(currentMessage.QueuedMessageId);
                        });

                        if (newMessage.Exists()) {
                            currentMessage = SetNextMessage(newMessage);
                            messageTime = Time.time;
                        }
                    }

                    elapsed = Time.time - messageTime;

                    yield return 0;
                }

                // Cleared so it does not cut short the next message.
                closeMessage = false;
            } else {
                // Redraws only when entering default mode or when the default was swapped for
                // another object, so each frame does not replay audio or undo UpdateMessageData.
                if (!defaultMessageActive || !currentDefaultMessageData.Equals(defaultMessageData)) {
                    SetMessageData(defaultMessageData.FormattedMessage, defaultMessageData.MessageType, defaultMessageData.BackgroundType, defaultMessageData.AudioFileId);
                    currentDefaultMessageData = defaultMessageData;
                    defaultMessageActive = true;
                }

                // A CloseMessage call while the default shows is dropped, so it cannot end the
                // next queued message at once.
                closeMessage = false;

                yield return 0;
            }
        }

        // Cleared because the coroutine is ending and there is nothing left for Disable to stop.
        handleMessage = null;
        Close();

        yield break;
    }

    /// <summary>
    /// Closes the current message
    /// </summary>
    public void CloseMessage() {
        // Only affects queued messages; the default stays until the bar closes.
        closeMessage = true;
    }

    /// <summary>
    /// Closes this instance
    /// </summary>
    public void Close() {
        // Unsets the notification message type through the UIManager.
        RENVEVIAManagerInstance<UIManager>.Instance.Unset(UIObject.ObjectTypes.NotificationMessage, UIManager.DisableTypes.Disable);
    }

    /// <summary>
    /// Sorts message data by priority
    /// </summary>
    /// <param name="a">Message a</param>
    /// <param name="b">Message b</param>
    /// <returns></returns>
    private int SortByPriority(NotificationMessageQueueData a, NotificationMessageQueueData b) {
        // Comparing b to a sorts higher Priority first; ties go to the earlier TimeQueued.
        // Priorities 2 and 5 sort 5 first, and two of priority 5 keep queue order.
        int result = b.NotificationMessageData.Priority.CompareTo(a.NotificationMessageData.Priority);

        return result != 0 ? result : a.TimeQueued.CompareTo(b.TimeQueued);
    }
}
