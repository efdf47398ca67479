using UnityEngine;

/// <summary>
/// Custom compnent for the item color options
/// </summary>
public class ItemColorOption : UIObject {
    [SerializeField][Tooltip("Sprite of the color background")]
    private UISprite backgroundSprite = null;
    [SerializeField][Tooltip("Sprite of the color shadow")]
    private UISprite shadowSprite = null;

    private GameObject activeObject = null;
    private GameObject inactiveObject = null;

    /// <summary>
    /// Initialize this instance
    /// </summary>
    public override void Initialize() {
        base.Initialize();

        // Both "Active" and "Inactive" children must exist under this transform, or reading
        // gameObject from the null lookup throws.
        activeObject = transform.FindChild("Active").gameObject;
        inactiveObject = transform.FindChild("Inactive").gameObject;
    }

    /// <summary>
    /// Updates this instance color
    /// </summary>
    /// <param name="isEnabled">Enabled bool</param>
    /// <param name="colorSettings">Color settings</param>
    public void UpdateColor(bool isEnabled = true, ItemColorSettings colorSettings = null) {
        activeObject.SetActive(isEnabled);
        inactiveObject.SetActive(!isEnabled);

        // Without settings only the active/inactive toggle changes, and the sprites keep whatever
        // colors they had before.
        if (colorSettings.IsNullOrEmpty()) {
            return;
        }

        backgroundSprite.color = colorSettings.Color;
        shadowSprite.color = colorSettings.ShadowColor;
    }

    /// <summary>
    /// Disables this instance
    /// </summary>
    public override void Disable() {
        // No settings are passed, so the sprite colors stay as they were and only the inactive
        // child is shown.
        UpdateColor(false);
    }
}
