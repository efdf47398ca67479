/*
 * Keeps a pool of page dots under a grid. The pool only grows through CreateIndicators, and
 * UpdateIndicators shows as many dots as there are pages and marks the selected one.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageIndicators : UIObject
{
    #region Fields

    private UIGrid indicatorGrid;

    private List<PageIndicator> pageIndicators = new List<PageIndicator>();

    #endregion

    /// <summary>
    /// Unlike the other widgets, this does not call base.Initialize.
    /// </summary>
    public void Initialize(int numberOfIndicators)
    {
        indicatorGrid = transform.FindChild("IndicatorGrid").GetComponent<UIGrid>();

        CreateIndicators(numberOfIndicators);
    }


    public void CreateIndicators(int numberOfIndicators)
    {
        // The pool never shrinks; asking for fewer dots than already exist does nothing.
        if(pageIndicators.Count >= numberOfIndicators) { return; }

        PageIndicator pageIndicatorPrefab = Resources.Load<PageIndicator>("Prefabs/Objects/Menus/Tabs/Objects/PageIndicator");

        while (pageIndicators.Count < numberOfIndicators)
        {
            PageIndicator pageIndicator = InstantiateUIObject(pageIndicatorPrefab, indicatorGrid.transform, pageIndicators.Count.FormatId("PageIndicator", 3), delegate(PageIndicator i) { i.Initialize(); }, false);

            pageIndicators.Add(pageIndicator);

            pageIndicator.Disable();
        }
    }


    /// <summary>
    /// One page or none hides the whole strip. Any pages beyond the pool size get no dot.
    /// </summary>
    public void UpdateIndicators(int selectedIndex, int numberOfIndicators, Color indicatorColor = new Color(), bool updateGrid = true)
    {
        if (numberOfIndicators <= 1) { 
            if(gameObject.activeSelf) { Disable(); }
            return; 
        }

        if (!gameObject.activeSelf) { Enable(); }

        for (int i = 0; i < pageIndicators.Count; i++)
        {
            if (i < numberOfIndicators)
            {
                // With updateGrid false, only the selected state changes; dots are not enabled,
                // disabled or laid out again, so the caller must keep the count the same.
                if (updateGrid && !pageIndicators[i].gameObject.activeSelf) { pageIndicators[i].Enable(); }
                pageIndicators[i].UpdateSelected(i.Equals(selectedIndex), indicatorColor);
            }
            else if (updateGrid && pageIndicators[i].gameObject.activeSelf) { pageIndicators[i].Disable(); }
        }

        if(updateGrid) { indicatorGrid.repositionNow = true; }
    }
}
