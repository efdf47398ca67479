using UnityEngine;

/// <summary>
/// Custom component for notification messages
/// </summary>
public class NotificationMessage : UIObject {
    public override UIObject.ObjectTypes ObjectType { get {
            return UIObject.ObjectTypes.NotificationMessage;
        } }

    /// <summary>
    /// Initialize this instance
    /// </summary>
    public override void Initialize() {
        base.Initialize();

        // The message starts hidden after initialization until something enables it.
        Disable();
    }
}
