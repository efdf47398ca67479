/*
 * Shows a modal text message picked by Id from a serialized list, with optional confirm and cancel
 * buttons. SetMessage is static: it stores the Id and callbacks in static fields and asks the
 * UIManager to show the TextMessage, whose Enable reads them to fill the labels. The confirm and
 * cancel handlers run the stored callback, if any, then close.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Custom component for text messages
/// </summary>
public class TextMessage : Message {
    /// <summary>
    /// Static so SetMessage needs no instance; only one pending message and callback pair exists,
    /// and each call replaces the last.
    /// </summary>
    private static string currentMessageId = null;

    private static System.Action confirmedAction = null;
    private static System.Action cancelledAction = null;

    private UILabel titleLabel = null;
    private UILabel messageLabel = null;
    private UILabel confirmButtonLabel = null;
    private UILabel cancelButtonLabel = null;

    private GameObject buttonsObject = null;
    private GameObject closeButtonObject = null;

    [SerializeField][HideInInspector][Tooltip("Text messages")]
    private TextMessageDataDropDownList textMessages = new TextMessageDataDropDownList();

    /// <summary>
    /// Initialize this instance
    /// </summary>
    public override void Initialize() {
        base.Initialize();

        // Cached once here; Enable and CloseOnClick depend on them.
        titleLabel = transform.FindChild("MessageBox/TitleBar/TitleLabel").GetComponent<UILabel>();
        messageLabel = transform.FindChild("MessageBox/MessageArea/MessageLabel").GetComponent<UILabel>();
        confirmButtonLabel = transform.FindChild("MessageBox/Buttons/ConfirmButton/ButtonLabel").GetComponent<UILabel>();
        cancelButtonLabel = transform.FindChild("MessageBox/Buttons/CancelButton/ButtonLabel").GetComponent<UILabel>();

        buttonsObject = transform.FindChild("MessageBox/Buttons").gameObject;
        closeButtonObject = transform.FindChild("MessageBox/TitleBar/CloseButton").gameObject;
    }

    /// <summary>
    /// Sets the current message
    /// </summary>
    /// <param name="_currentMessageId">Message Id</param>
    public static void SetMessage(string _currentMessageId, System.Action _confirmedAction = null, System.Action _cancelledAction = null) {
        currentMessageId = _currentMessageId;
        confirmedAction = _confirmedAction;
        cancelledAction = _cancelledAction;

        RENVEVIAManagerInstance<UIManager>.Instance.Set<TextMessage>(UIManager.DisableTypes.Disable, UIManager.EnableTypes.Enable);
    }

    /// <summary>
    /// Enables this instance
    /// </summary>
    public override void Enable() {
        // An Id with no match closes the message instead of showing it.
        TextMessageData messageData = textMessages.List.Find((m) => {
            return m.Id.Equals(currentMessageId);
        });

        if (messageData.Exists()) {
            titleLabel.text = messageData.Title;
            messageLabel.text = messageData.Message;

            // Button labels are only written when HasButtons; the close button shares that
            // visibility, so a message without buttons is not closed through CloseOnClick.
            if (messageData.HasButtons) {
                confirmButtonLabel.text = messageData.ConfirmButtonText;
                cancelButtonLabel.text = messageData.CancelButtonText;
            }

            buttonsObject.SetActive(messageData.HasButtons);
            closeButtonObject.SetActive(messageData.HasButtons);

            base.Enable();
        } else {
            Close();
        }
    }

    /// <summary>
    /// Confirms the action
    /// </summary>
    public void ConfirmActionButton() {
        // The callback runs before closing.
        if (confirmedAction.Exists()) {
            confirmedAction();
        }

        Close();
    }

    /// <summary>
    /// Cancels the action
    /// </summary>
    public void CancelActionButton() {
        if (cancelledAction.Exists()) {
            cancelledAction();
        }

        Close();
    }

    /// <summary>
    /// Closes the message on click
    /// </summary>
    public void CloseOnClick() {
        // Closes only while the close button shows, that is when the message has buttons.
        if (closeButtonObject.activeSelf) {
            Close();
        }
    }
}
