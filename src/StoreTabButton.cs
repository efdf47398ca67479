/*
 * Two-face store tab button. UpdateState shows either the Active or the Inactive child, and
 * UpdateTab asks the sidebar's StoreTab to update using this button and its configured
 * storeTabType. Subclasses reach the protected faces after base Initialize.
 */
using UnityEngine;

public class StoreTabButton : UIObject
{

    [Tooltip("StoreTabType of the button")]
    [SerializeField]
    private StoreTab.StoreTabTypes storeTabType;

    protected GameObject activeObject;
    protected GameObject inactiveObject;

    public override void Initialize()
    {
        base.Initialize();

        activeObject = transform.FindChild("Active").gameObject;
        inactiveObject = transform.FindChild("Inactive").gameObject;
    }

    public void UpdateState(bool isActive)
    {
        activeObject.SetActive(isActive);
        inactiveObject.SetActive(!isActive);
    }

    public void UpdateTab()
    {
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(s => s.GetSidebarTab<StoreTab>().UpdateStoreTabButton(this, storeTabType));
    }
}
