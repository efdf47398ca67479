/*
 * Shows one ad-state sprite at a time. Initialize caches a child UISprite for each enum value,
 * found by the child named after that value, along with its starting alpha. UpdateState then
 * activates only the sprite for the requested state and enables the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdObject : UIObject {
    [System.Serializable]
    public enum AdObjectStates {
        IsActive,
        IsInactive,
        IsWatched,
        IsLoading
    }

    private Dictionary<AdObjectStates, UISprite> adStateObjects = new Dictionary<AdObjectStates, UISprite>();
    private Dictionary<AdObjectStates, float> adStateAlphas = new Dictionary<AdObjectStates, float>();

    public override void Initialize() {
        base.Initialize();

        foreach(AdObjectStates adObjectState in System.Enum.GetValues(typeof(AdObjectStates))) {
            // Run Initialize only once: a second call adds duplicate keys, and Dictionary.Add
            // throws.
            adStateObjects.Add(adObjectState, transform.FindChild(adObjectState.ToString()).GetComponent<UISprite>());
            adStateAlphas.Add(adObjectState, adStateObjects[adObjectState].color.a);
        }
    }

    public void UpdateState(AdObjectStates adObjectState, bool adAvailable) {
        foreach(KeyValuePair<AdObjectStates, UISprite> adStateObject in adStateObjects) {
            adStateObject.Value.gameObject.SetActive(adObjectState.Equals(adStateObject.Key));
            // Every sprite takes the stored alpha of the requested state, halved when no ad is
            // available; e.g. a stored 0.8 with adAvailable false gives 0.4.
            adStateObject.Value.alpha = adStateAlphas[adObjectState] * (adAvailable ? 1 : 0.5f);
        }

        Enable();
    }
} // AdObject
