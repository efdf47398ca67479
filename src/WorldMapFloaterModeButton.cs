using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages the floater animation controller and texture.
/// </summary>
public class WorldMapFloaterModeButton : UIObject {

  /// <summary>
  /// The different modes the floaters can be in.
  /// </summary>
  public enum WorldMapFloaterModes {
    /// <summary>
    /// Each value's name must match a child object's name exactly. Initialize looks the children up
    /// by ToString().
    /// </summary>
    CollectCurrencyMode,
    RatingsMode
  }
  /// <summary>
  /// The overlay object to show the map is in the ratings view.
  /// </summary>
  GameObject ratingsViewOverlay;

  /// <summary>
  /// The floater modes and the related game objects.
  /// </summary>
  Dictionary<WorldMapFloaterModes, GameObject> floaterModeObjects = new Dictionary<WorldMapFloaterModes, GameObject>();

  /// <summary>
  /// The current floater mode.
  /// </summary>
  static WorldMapFloaterModes worldMapFloaterMode;

  /// <summary>
  /// Gets the world map floater mode.
  /// </summary>
  /// <value>The world map floater mode.</value>
  public static WorldMapFloaterModes WorldMapFloaterMode {
    get {
      // Static, so the mode is shared by every instance. It starts as CollectCurrencyMode, the
      // first value.
      return worldMapFloaterMode;
    }
  }

  /// <summary>
  /// Gets the notification message bar.
  /// </summary>
  /// <value>The notification message bar.</value>
  public NotificationMessageBar NotificationMessageBar {

    get {
      // Looked up on first use. While the lookup returns nothing, it is retried on every access.
      if(notificationMessageBar.IsNullOrEmpty()) {
        notificationMessageBar = UIManager.Instance.Get<NotificationMessageBar>();
      }
      return notificationMessageBar;
    }

  }
  /// <summary>The notification message bar.</summary>
  private NotificationMessageBar notificationMessageBar;

  /// <summary>
  /// Initializes this instance.
  /// </summary>
  public override void Initialize() {

    // Initialize the ui object
    base.Initialize();

    // Fetch the child objects that are changed
    foreach(WorldMapFloaterModes floaterMode in WorldMapFloaterModes.GetValues(typeof(WorldMapFloaterModes))) {

      // Fetch the floater mode
      floaterModeObjects.Add(floaterMode, transform.FindChild(floaterMode.ToString()).gameObject);
    }

    // Fetch the object
    ratingsViewOverlay = WorldMapManager.Instance.WorldMapCameraHandler.
        transform.FindChild("RatingsViewOverlay").gameObject;

    // Update the appearance of the map
    UpdateGraphics();
  }

  /// <summary>
  /// Updates the graphics.
  /// </summary>
  private void UpdateGraphics() {
    
    // Handle all the floater mode objects to enabled/disable
    foreach(KeyValuePair<WorldMapFloaterModes, GameObject> keyValuePair in floaterModeObjects) {
      
      // Disable if it is the current mode
      keyValuePair.Value.SetActive(!(worldMapFloaterMode.Equals(keyValuePair.Key)));
    }

    // Toggle the ratings overlay effect
    RENVEVIATools.UpdateObject(ratingsViewOverlay, 
                          worldMapFloaterMode.Equals(WorldMapFloaterModes.RatingsMode));
  }

  /// <summary> 
  /// Toggles the floater button, showing the next mode.  
  /// </summary>
  public void ToggleFloaters() {
    
    // Toggle the mode
    worldMapFloaterMode = worldMapFloaterMode.Equals(WorldMapFloaterModes.CollectCurrencyMode) 
        ? WorldMapFloaterModes.RatingsMode : WorldMapFloaterModes.CollectCurrencyMode;

    // Update the notification message
    switch (worldMapFloaterMode) {

      // Remove the message
      case WorldMapFloaterModes.CollectCurrencyMode:
        // Leaving ratings mode clears the bar's default message.
        NotificationMessageBar.DefaultMessageData = null;
        break;
      
      // Show the ratings mode message
      case WorldMapFloaterModes.RatingsMode:
        NotificationMessageBar.SetDefaultMessage("RATINGS_VIEW");
        break;
    }

    // Update the graphics
    UpdateGraphics();
  }

  /// <summary>
  /// Handles the screen mode change.
  /// </summary>
  public void HandleMode() {

    // Update the notification message
    switch (worldMapFloaterMode) {
      
        // Show or remove the ratings mode message
      case WorldMapFloaterModes.RatingsMode:
        // The ratings message is shown only while UIManager handles the game view.
        // CollectCurrencyMode has no case here, so its message is left unchanged.
        if (UIManager.Instance.HandleGameView) {
          NotificationMessageBar.SetDefaultMessage("RATINGS_VIEW");
        } else {
          NotificationMessageBar.DefaultMessageData = null;
        }
        break;
    }

  }
}
