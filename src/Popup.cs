using UnityEngine;

/// <summary>
/// Custom component for popups
/// </summary>
public class Popup : UIObject {
    public override UIObject.ObjectTypes ObjectType { get {
            return UIObject.ObjectTypes.Popup;
        } }

    private float initialActivationTime = 0;
    /// <summary>
    /// Close is ignored until this many seconds have passed since Enable, which defaults to 0.35 s.
    /// </summary>
    [SerializeField]
    private float minimumActivationTime = 0.35f;

    protected bool canBeClosed {
        get {
            return Time.time - initialActivationTime >= minimumActivationTime;
        }
    }

    /// <summary>
    /// Initialize this instance
    /// </summary>
    public override void Initialize() {
        base.Initialize();

        Disable();
    }

    /// <summary>
    /// Enables this instance
    /// </summary>
    public override void Enable() {
        base.Enable();

        // The timer restarts on every Enable.
        initialActivationTime = Time.time;
    }

    /// <summary>
    /// Refreshes this instance
    /// </summary>
    public virtual void Refresh() {

    }

    /// <summary>
    /// Closes this instance
    /// </summary>
    public virtual void Close() {
        // A close made too early is dropped, not deferred.
        if (!canBeClosed) {
            return;
        }

        RENVEVIAManagerInstance<UIManager>.Instance.Unset(UIObject.ObjectTypes.Popup, UIManager.DisableTypes.Disable);
    }
}
