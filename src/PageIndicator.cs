/*
 * One page dot that shows either an active sprite or an inactive sprite, and can tint the inactive
 * one.
 */
using UnityEngine;

public class PageIndicator : UIObject
{
    #region Fields

    private GameObject activeObject;
    private UISprite inactiveSprite;

    #endregion

    public override void Initialize()
    {
        base.Initialize();

        activeObject = transform.FindChild("ActiveSprite").gameObject;
        inactiveSprite = transform.FindChild("InactiveSprite").GetComponent<UISprite>();
    }


    public void UpdateSelected(bool isSelected, Color indicatorColor = new Color())
    {
        activeObject.SetActive(isSelected);
        inactiveSprite.gameObject.SetActive(!isSelected);

        // Leaving out the colour gives default(Color), fully transparent black, and the tint is
        // then left unchanged, so that exact colour can never be applied.
        if(indicatorColor.Equals(default(Color)) == false) { inactiveSprite.color = indicatorColor; }
    }
}
