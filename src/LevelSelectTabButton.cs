/*
 * A header tab that stores the page index it opens, shows either an active or an inactive look,
 * and, when clicked, asks the sidebar's LevelSelectTab to select that page.
 */
using UnityEngine;

public class LevelSelectTabButton : UIObject
{
    #region Fields

    protected int index;

    protected GameObject inactiveObject;
    protected GameObject activeObject;

    private UISprite activeTabSprite;
    private UISprite activeTabHighlightSprite;
    private UISprite inactiveTabSprite;
    private UISprite inactiveTabIconSprite;

    #endregion

    public override void Initialize()
    {
        base.Initialize();

        // The tab starts disabled and stays hidden until SetTabButtons enables it.
        Disable();

        activeObject = transform.Find("Active").gameObject;
        inactiveObject = transform.Find("Inactive").gameObject;

        // Sprites are cached only after activeObject and inactiveObject are found, because
        // CacheSprites reads from both; subclasses that override CacheSprites depend on this
        // order.
        CacheSprites();
    }


    protected virtual void CacheSprites()
    {
        activeTabSprite = activeObject.transform.FindChild("Background/BackgroundSprite").GetComponent<UISprite>();
        activeTabHighlightSprite = activeObject.transform.FindChild("Background/BackgroundHighlightSprite").GetComponent<UISprite>();

        inactiveTabSprite = inactiveObject.transform.FindChild("Background/BackgroundSprite").GetComponent<UISprite>();
        inactiveTabIconSprite = inactiveObject.transform.FindChild("IconSprite").GetComponent<UISprite>();
    }


    /// <summary>
    /// Stores the page index that HandleClick passes on; it is set again each time the tab group
    /// changes.
    /// </summary>
    public virtual void Set(int index)
    {
        this.index = index;
    }


    /// <summary>
    /// Exactly one of the two children is active for either value of isActive.
    /// </summary>
    public void UpdateState(bool isActive)
    {
        activeObject.SetActive(isActive);
        inactiveObject.SetActive(!isActive);
    }


    public virtual void UpdateSprites(WorldMapDaySettings settings)
    {
        activeTabSprite.color = settings.TabActiveColor;
        activeTabHighlightSprite.color = settings.TabActiveHighlightColor;

        inactiveTabSprite.color = settings.TabInactiveColor;
        inactiveTabIconSprite.color = settings.TabInactiveIconColor;
    }


    public void HandleClick()
    {
        UIManager.Instance.HandleAction<SidebarMenu>(delegate(SidebarMenu s) { s.GetSidebarTab<LevelSelectTab>().SetPageSelected(index); });
    }
}
