/*
 * Shows the player's unopened booster packs in pages of rows times columns, reusing a fixed set of
 * BoosterPackObject slots. Initialize adds rows to fill extra screen height, creates one slot per
 * page position and sets up the page indicators. Each Enable or UpdateContent call reloads the
 * unopened list from BoosterPackManager and recomputes the page count. Paging through NextPage,
 * PreviousPage or SetPageSelected fills the slots for the chosen page, disables the unused ones
 * and updates the indicators and arrow buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreInventoryTabContent : StoreTabContent
{
    #region Serialize Fields

    [Tooltip("Number of rows")]
    [SerializeField]
    private int numberOfRows = 2;

    [Tooltip("Number of columns")]
    [SerializeField]
    private int numberOfColumns = 5;

    /// <summary>
    /// This only affects arrow visibility, because NextPage and PreviousPage wrap around either
    /// way.
    /// </summary>
    [Tooltip("Are the pages looping")]
    [SerializeField]
    private bool loopPages;

    #endregion

    #region Private Fields

    /// <summary>
    /// With the defaults this gives 2 x 5 = 10 slots, and it grows when Initialize adds rows.
    /// </summary>
    private int numberOfObjectsPerPage
    {
        get
        {
            return numberOfRows * numberOfColumns;
        }
    }

    private int numberOfPages;
    private int selectedPage;

    private GameObject previousPageButton;
    private GameObject nextPageButton;
    private PageIndicators pageIndicators;

    private UIGrid boosterPacksGrid;

    private List<BoosterPackObject> boosterPackObjects = new List<BoosterPackObject>();

    /// <summary>
    /// Reloaded from BoosterPackManager in UpdateContent, and the slots index into it by page.
    /// </summary>
    private List<BoosterPackSettings> unopenedBoosterPacks = new List<BoosterPackSettings>();

    #endregion

    #region Public Methods

    public override void Initialize()
    {
        base.Initialize();

        boosterPacksGrid = base.transform.FindChild("Content/BoosterPacks/Grid").GetComponent<UIGrid>();

        // Counts the whole extra rows that fit the added height: 176 extra units with a cellHeight
        // of 80 gives FloorToInt(2.2) = 2 added rows.
        int heightCorrection = Mathf.FloorToInt((RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.manualHeight - RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.originalHeight) / boosterPacksGrid.cellHeight);

        numberOfRows += heightCorrection;

        // This first count uses all available packs, and UpdateContent later recomputes it from
        // the unopened ones. For example, 23 packs at 10 per page gives CeilToInt(2.3) = 3 pages.
        numberOfPages = Mathf.CeilToInt((float)RENVEVIAManagerInstance<BoosterPackManager>.Instance.AvailableBoosterPacks.Count / numberOfObjectsPerPage);

        pageIndicators = base.transform.FindChild("Content/PageIndicators").GetComponent<PageIndicators>();
        previousPageButton = base.transform.FindChild("Content/PreviousPageButton").gameObject;
        nextPageButton = base.transform.FindChild("Content/NextPageButton").gameObject;

        // The indicators move down by the height of the added rows.
        pageIndicators.transform.localPosition -= new Vector3(0f, heightCorrection * boosterPacksGrid.cellHeight, 0f);

        CreateBoosterPacks();
        // The indicators are created from this first page count.
        pageIndicators.Initialize(numberOfPages);
    }

    private void CreateBoosterPacks()
    {
        BoosterPackObject boosterPackObjectResource = Resources.Load<BoosterPackObject>("Prefabs/Objects/BoosterPackObject");

        // Slots are created once and start disabled, and every page reuses them.
        while (boosterPackObjects.Count < numberOfObjectsPerPage)
        {
            BoosterPackObject boosterPackInstance = InstantiateUIObject(boosterPackObjectResource, boosterPacksGrid.transform, boosterPackObjects.Count.FormatId("BoosterPackObject"), delegate (BoosterPackObject o)
            {
                o.Initialize(this, boosterPackObjectResource);
            }, false);

            boosterPackObjects.Add(boosterPackInstance);

            boosterPackInstance.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(boosterPackInstance, "OpenBoosterPack"));
            boosterPackInstance.Disable();
        }
    }

    public override void Enable()
    {
        base.Enable();

        UpdateContent();
    }

    public override void UpdateContent()
    {
        unopenedBoosterPacks = RENVEVIAManagerInstance<BoosterPackManager>.Instance.UnopenedBoosterPacks;

        // With 11 unopened packs at 10 per page, CeilToInt(1.1) gives 2 pages, and 0 packs gives 0
        // pages.
        numberOfPages = Mathf.CeilToInt((float)unopenedBoosterPacks.Count / numberOfObjectsPerPage);
        selectedPage = selectedPage.Max(numberOfPages - 1).Min(0);

        SetPageSelected(selectedPage.Max(numberOfPages));

        // After the page is redrawn, the sidebar menu is asked to refresh its active tab.
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>(delegate (SidebarMenu s)
        {
            s.RefreshActiveSidebarTab();
        });
    }

    public void NextPage()
    {
        // Moving past the last page wraps to the first one.
        selectedPage++;

        if (selectedPage >= numberOfPages)
        {
            selectedPage = 0;
        }

        SetPageSelected(selectedPage);
    }

    public void PreviousPage()
    {
        selectedPage--;

        // Moving back before the first page wraps to the last one.
        if (selectedPage.IsNegative())
        {
            selectedPage = numberOfPages - 1;
        }

        SetPageSelected(selectedPage);
    }

    public void SetPageSelected(int selectedPage)
    {
        this.selectedPage = selectedPage;

        UpdateBoosterPacks();
        pageIndicators.UpdateIndicators(selectedPage, numberOfPages);
        UpdateNavigationButtons();
    }


    private void UpdateBoosterPacks()
    {
        for (int i = 0; i < numberOfObjectsPerPage; i++)
        {
            // Slot i on page p shows pack i + p * perPage, so slot 3 on page 1 at 10 per page
            // shows pack 13.
            int index = i + selectedPage * numberOfObjectsPerPage;

            if (unopenedBoosterPacks.Count > index)
            {
                boosterPackObjects[i].UpdateObject(unopenedBoosterPacks[index], unopenedBoosterPacks[index].CurrentAmount);
            }
            else
            {
                boosterPackObjects[i].Disable();
            }
        }

        // Reposition runs immediately, so the offsets below are applied after the slots have been
        // placed.
        boosterPacksGrid.Reposition();

        // The first delegate selects only enabled slots, and the second applies SetPositionOffset
        // to them.
        boosterPackObjects.HandleAction(delegate (BoosterPackObject o)
        {
            return o.enabled;
        }, delegate (BoosterPackObject o)
        {
            o.SetPositionOffset();
        });
    }

    private void UpdateNavigationButtons()
    {
        // Without looping, the previous arrow hides on the first page and the next arrow hides on
        // the last page.
        previousPageButton.SetActive(loopPages || selectedPage.IsPositive());
        nextPageButton.SetActive(loopPages || selectedPage < numberOfPages - 1);
    }

    #endregion
}
