/*
 * Displays a rarity icon in two forms. Initialize stores the settings and assigns the active and
 * inactive sprite names to the Active and Inactive children, and UpdateObject then shows exactly
 * one of the two.
 */
using UnityEngine;

public class RarityObject : UIObject
{

    private ItemRaritySettings.RaritySettings raritySetting;
    public ItemRaritySettings.RaritySettings RaritySetting { get { return raritySetting; } }

    private GameObject activeObject;
    private GameObject inactiveObject;

    public void Initialize(ItemRaritySettings raritySettings)
    {
        base.Initialize();

        raritySetting = raritySettings.RaritySetting;

        activeObject = transform.FindChild("Active").gameObject;
        inactiveObject = transform.FindChild("Inactive").gameObject;

        activeObject.GetComponent<UISprite>().spriteName = raritySettings.RarityIconSpriteId;
        inactiveObject.GetComponent<UISprite>().spriteName = raritySettings.InactiveRarityIconSpriteId;
    }

    /// <summary>
    /// Must follow Initialize, which caches both children.
    /// </summary>
    public void UpdateObject(bool isActive)
    {
        activeObject.SetActive(isActive);
        inactiveObject.SetActive(!isActive);
    }

}
