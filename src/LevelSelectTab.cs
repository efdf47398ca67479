/*
 * Paged level picker for the world map, working in one of two modes read from the build profile.
 * In the all-levels mode it splits the enabled levels into tabs of nine pages; in the daily mode
 * each tab is one day holding LevelsPerDay levels. Two indices drive it: selectedTabButtonPage
 * picks the tab, and selectedPage is an absolute level index, so the page within a tab is
 * selectedPage minus tab times numberOfPages. SetTabButtonPage sets both indices, refreshes the
 * header tabs and the selection, then redraws the day graphics. Enable starts a half-second timer
 * coroutine, which Disable stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectTab : PagesTab {

    /// <summary>
    /// Keeps the tab arrows visible at the first and last tab. Initialize forces this off in the
    /// all-levels mode.
    /// </summary>
    [SerializeField]
    [TooltipAttribute("Are the pages looping")]
    protected bool loopTabs;

    private GameObject previousTabButtonPageButton;
    private GameObject nextTabButtonPageButton;

    /// <summary>
    /// Number of tabs: the number of days in the daily mode, or the level count divided by nine and
    /// rounded up in the all-levels mode.
    /// </summary>
    private int numberOfTabButtonPages;
    /// <summary>
    /// Index of the tab on show; in the daily mode it also indexes the day list.
    /// </summary>
    private int selectedTabButtonPage;

    private int sidebarWidth;

    /// <summary>
    /// Handle of the running UpdateTimeStatistics coroutine, kept so Disable can stop it.
    /// </summary>
    private Coroutine updateTime;

    private UISprite backgroundTilingSprite;

    /// <summary>
    /// Header and content panels cached by Initialize. Most methods forward to them, so Initialize
    /// must run before Enable.
    /// </summary>
    private LevelSelectHeader levelSelectHeader;
    private LevelSelectContent levelSelectContent;

    #region Miscellaneous

    // Worldmap interior settings
    private List<Interior> interiorLevels { get { return RENVEVIAManagerInstance<WorldMapManager>.Instance.EnabledLevels; } }
    // Worldmap daily settings
    private WorldMapDaySettings previousDailySettings { get { return RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapDaySettings.List[(selectedTabButtonPage.IsNeutral() ? numberOfTabButtonPages - 1 : selectedTabButtonPage - 1)]; } }
    /// <summary>
    /// Gives null instead of throwing when selectedTabButtonPage is not a valid day index.
    /// </summary>
    private WorldMapDaySettings currentDailySettings { get { return (selectedTabButtonPage < RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapDaySettings.List.Count ? RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapDaySettings.List[selectedTabButtonPage] : null ); } }
    /// <summary>
    /// This getter and previousDailySettings wrap around the day list. With 7 days, tab 6 has day 0
    /// as its next day, and previousDailySettings maps a neutral tab index to day 6.
    /// </summary>
    private WorldMapDaySettings nextDailySettings { get { return RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapDaySettings.List[((selectedTabButtonPage + 1).Equals(numberOfTabButtonPages) ? 0 : (selectedTabButtonPage + 1))]; } }
    // Interior levels info of currently selected level
    private Interior currentInteriorLevel {
        get {
            switch(BuildProfile.Instance.CastawayHomeSettings.WorldMapMode) {
                case CastawayHomeSettings.WorldMapModes.AllLevelsMode:
                    return interiorLevels[selectedPage];
                case CastawayHomeSettings.WorldMapModes.DailyLevelsMode:
                    // Turns the absolute page into a level within the day; e.g. 3 levels per day,
                    // tab 2 and selectedPage 7 give level 1.
                    return currentDailySettings.InteriorLevels[selectedPage - (selectedTabButtonPage * numberOfPages)];
                default:
                    return null;
            }
        }
    }
    // Page indicator color of currently selected level
    protected override Color pageIndicatorColor {
        get {
            switch(BuildProfile.Instance.CastawayHomeSettings.WorldMapMode) {
                case CastawayHomeSettings.WorldMapModes.AllLevelsMode:
                    return base.pageIndicatorColor;
                case CastawayHomeSettings.WorldMapModes.DailyLevelsMode:
                    // The daily mode colours the page indicators per day.
                    return currentDailySettings.PageIndicatorColor;
                default:
                    return base.pageIndicatorColor;
            }
        }
    }
    // Maximum number of pages that are active
    protected override int numberOfActivePages {
        get {
            switch(BuildProfile.Instance.CastawayHomeSettings.WorldMapMode) {
                case CastawayHomeSettings.WorldMapModes.AllLevelsMode:
                    // Compares the nine pages per tab with the levels left from this tab's first
                    // index; e.g. 20 levels on tab 2 leave 2.
                    return numberOfPages.Max(numberOfAvailablePages - (selectedTabButtonPage * numberOfPages));
                case CastawayHomeSettings.WorldMapModes.DailyLevelsMode:
                    return maxNumberOfPages;
                default:
                    return 0;
            }
        }
    }
    // Maximum number of available pages
    protected override int numberOfAvailablePages {
        get {
            switch(BuildProfile.Instance.CastawayHomeSettings.WorldMapMode) {
                case CastawayHomeSettings.WorldMapModes.AllLevelsMode:
                    return interiorLevels.Count;
                case CastawayHomeSettings.WorldMapModes.DailyLevelsMode:
                    // Every day offers the same number of levels, so 7 days at 3 per day give 21.
                    return RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapDaySettings.List.Count * BuildProfile.Instance.CastawayHomeSettings.LevelsPerDay;
                default:
                    return 0;
            }
        }
    }
    // Currently selected page indicator
    protected override int selectedPageIndicator {
        // The page within the current tab; e.g. selectedPage 13 on tab 1, with nine pages per tab,
        // gives 4.
        get { return selectedPage - (selectedTabButtonPage * numberOfPages); }
    }
    #endregion

    #region Initializing methods

    /// <summary>
    /// Initializes the script with the settings
    /// </summary>
    /// <param name="sidebarWidth">Width of the sidebar</param>
    public override void Initialize(int sidebarWidth) {
        this.sidebarWidth = sidebarWidth;

        switch(BuildProfile.Instance.CastawayHomeSettings.WorldMapMode) {
            case CastawayHomeSettings.WorldMapModes.AllLevelsMode:
                loopTabs = false;
                numberOfPages = maxNumberOfPages = 9;
                // e.g. 20 enabled levels make 3 tabs of up to nine pages each.
                numberOfTabButtonPages = Mathf.CeilToInt((float)interiorLevels.Count / numberOfPages);
                break;
            case CastawayHomeSettings.WorldMapModes.DailyLevelsMode:
                numberOfPages = maxNumberOfPages = BuildProfile.Instance.CastawayHomeSettings.LevelsPerDay;
                numberOfTabButtonPages = RENVEVIAManagerInstance<WorldMapManager>.Instance.WorldMapDaySettings.List.Count;
                // Starts on today's tab at its first level; e.g. day 2 with 3 levels per day
                // selects page 6.
                selectedTabButtonPage = (int)RENVEVIATimeData.Today;
                selectedPage = selectedTabButtonPage * numberOfPages;
                break;
        }
        
        // Set page indicators
        pageIndicators = transform.FindChild("LevelSelectContent/LevelInfo/PageIndicators").GetComponent<PageIndicators>();

        base.Initialize();

        // Set tab buttons
        previousTabButtonPageButton = transform.FindChild("LevelSelectHeader/PreviousPageButton").gameObject;
        nextTabButtonPageButton = transform.FindChild("LevelSelectHeader/NextPageButton").gameObject;

        // Set tab content buttons
        previousPageButton = transform.FindChild("LevelSelectContent/PreviousPageButton").gameObject;
        nextPageButton = transform.FindChild("LevelSelectContent/NextPageButton").gameObject;

        // Set background objects
        backgroundTilingSprite = transform.FindChild("BackgroundTilingSprite").GetComponent<UISprite>();
        // Grows the tiling background in whole 128-unit steps to cover the extra root height; a
        // difference of 200 rounds up to 2 steps and adds 256.
        backgroundTilingSprite.height += Mathf.CeilToInt((RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.manualHeight - RENVEVIAManagerInstance<UIManager>.Instance.UIRoot.originalHeight) / 128f) * 128;

        // Set header object
        levelSelectHeader = transform.FindChild("LevelSelectHeader").GetComponent<LevelSelectHeader>();
        levelSelectHeader.Initialize(maxNumberOfPages);

        // Set content object
        levelSelectContent = transform.FindChild("LevelSelectContent").GetComponent<LevelSelectContent>();
        levelSelectContent.Initialize();

        // The tab starts out hidden and is shown through Enable.
        Disable();
    }

    #endregion

    #region Player interaction methods

    /// <summary>
    /// Enables the object
    /// </summary>
    public override void Enable() {
        base.Enable();

        // With an active interior, the selection jumps to it; without one, the previous selection
        // is kept.
        if(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.Exists()) {
            switch(BuildProfile.Instance.CastawayHomeSettings.WorldMapMode) {
                case CastawayHomeSettings.WorldMapModes.AllLevelsMode:
                    selectedPage = interiorLevels.IndexOf(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior);
                    // e.g. level index 13, with nine pages per tab, lands on tab 1.
                    selectedTabButtonPage = Mathf.FloorToInt((float)selectedPage / numberOfPages);
                    break;
                case CastawayHomeSettings.WorldMapModes.DailyLevelsMode:
                    selectedTabButtonPage = (int)RENVEVIATimeData.Today;
                    // IndexOf gives -1 when the active interior is not in today's list. The result
                    // goes through Min(0) before today's offset is added.
                    selectedPage = currentDailySettings.InteriorLevels.IndexOf(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior).Min(0) + (selectedTabButtonPage * numberOfPages);
                    break;
            }
        }
        
        // Update the page display
        SetTabButtonPage(selectedTabButtonPage, selectedPage - (selectedTabButtonPage * numberOfPages));

        levelSelectHeader.Enable();
        levelSelectContent.Enable();

        // Disable stops and clears this handle, and each Enable starts a fresh loop.
        updateTime = StartCoroutine(UpdateTimeStatistics());
    }

    /// <summary>
    /// Disables the object
    /// </summary>
    public override void Disable() {
        // Stops the timer loop before hiding, so it no longer writes to the header or content
        // labels.
        if(updateTime.Exists()) {
            StopCoroutine(updateTime);
            updateTime = null;
        }

        levelSelectHeader.Disable();

        base.Disable();
    }

    /// <summary>
    /// Sets the tab button page to the specified value
    /// </summary>
    /// <param name="selectedTabButtonPage">Tab button page to select</param>
    /// <param name="selectedPage">Page to select</param>
    public void SetTabButtonPage(int selectedTabButtonPage, int selectedPage = 0) {
        this.selectedTabButtonPage = selectedTabButtonPage;
        // Turns the in-tab page into an absolute index, then passes it through Max with the last
        // available index; e.g. tab 1, page 4 and nine pages per tab give 13.
        this.selectedPage = (selectedPage + (selectedTabButtonPage * numberOfPages)).Max(numberOfAvailablePages - 1);

        SetTabButtons();
        UpdateGraphics();
    }

    public override void Refresh() {
        // A refresh redraws only the day graphics, not the tab buttons or the selection.
        UpdateGraphics();
    }

    private void UpdateGraphics() {
        switch(BuildProfile.Instance.CastawayHomeSettings.WorldMapMode) {
            case CastawayHomeSettings.WorldMapModes.AllLevelsMode:
                // The all-levels mode has no per-day graphics to draw.
                break;
            case CastawayHomeSettings.WorldMapModes.DailyLevelsMode:
                backgroundTilingSprite.spriteName = currentDailySettings.BackgroundPatternSprite;
                // The header also gets the neighbouring days, taken from the day list with
                // wrap-around.
                levelSelectHeader.UpdateGraphics(currentDailySettings, previousDailySettings, nextDailySettings);
                levelSelectContent.UpdateGraphics(currentDailySettings);
                break;
        }
    }

    /// <summary>
    /// Updates the time statistics
    /// </summary>
    private IEnumerator UpdateTimeStatistics() {
        switch(BuildProfile.Instance.CastawayHomeSettings.WorldMapMode) {
            case CastawayHomeSettings.WorldMapModes.AllLevelsMode:
                yield break;
            case CastawayHomeSettings.WorldMapModes.DailyLevelsMode:
                // Runs until Disable stops the coroutine, updating the time every half second:
                // today's time goes to the header, and any other day's time goes to the content
                // panel.
                while(true) {
                    if(currentDailySettings.IsToday) {
                        levelSelectHeader.UpdateTime(currentDailySettings);
                    } else {
                        levelSelectContent.UpdateTime(currentDailySettings);
                    }
                    yield return new WaitForSeconds(0.5f);
                }
            default:
                yield break;
        }
    }

    protected override void HandleNextPage() {
        // Floor division finds the tab that selectedPage now falls in; e.g. page 9 with nine pages
        // per tab is in tab 1.
        int potentialTabButtonPage = Mathf.FloorToInt((float)selectedPage / numberOfPages);
        if(!selectedTabButtonPage.Equals(potentialTabButtonPage)) {
            // Moving into a new tab starts at its first page.
            SetTabButtonPage(potentialTabButtonPage, 0);
        } else {
            SetPageSelected(selectedPage);
        }
    }

    public void NextTabButtonPage() {
        // Keeps the position within the tab, so switching tabs lands on the same slot; e.g. page 7
        // on tab 2 with 3 pages per tab keeps slot 1.
        int selected = (selectedPage - (selectedTabButtonPage * numberOfPages));

        selectedTabButtonPage++;

        // Wraps past the last tab to the first whatever loopTabs says; UpdateNavigationButtons
        // only hides the arrow when loopTabs is off.
        if(selectedTabButtonPage >= numberOfTabButtonPages) {
            selectedTabButtonPage = 0;
        }

        SetTabButtonPage(selectedTabButtonPage, selected);
    }

    protected override void HandlePreviousPage() {
        int potentialTabButtonPage = Mathf.FloorToInt((float)selectedPage / numberOfPages);
        if(!selectedTabButtonPage.Equals(potentialTabButtonPage)) {
            // Moving back into an earlier tab starts at its last page; e.g. page 8 of tab 0 with
            // nine pages per tab.
            SetTabButtonPage(potentialTabButtonPage, numberOfPages - 1);
        } else {
            SetPageSelected(selectedPage);
        }
    }

    public void PreviousTabButtonPage() {
        int selected = (selectedPage - (selectedTabButtonPage * numberOfPages));

        selectedTabButtonPage--;

        // Wraps below the first tab to the last one.
        if(selectedTabButtonPage.IsNegative()) {
            selectedTabButtonPage = numberOfTabButtonPages - 1;
        }
        
        SetTabButtonPage(selectedTabButtonPage, selected);
    }

    public void SetTabButtons() {
        // Passes the current day, which may be null, together with the page counts, so the header
        // can rebuild its tab buttons.
        levelSelectHeader.SetTabButtons(currentDailySettings, numberOfPages, numberOfAvailablePages, selectedTabButtonPage);

        // SetPageSelected then updates the header highlight and the level details.
        SetPageSelected(selectedPage);
    }

    /// <summary>
    /// Updates the visual state of the navigation buttons
    /// </summary>
    protected override void UpdateNavigationButtons() {
        // The tab arrows show when looping, or when a tab exists in that direction: the previous
        // arrow from tab 1 onward, and the next arrow up to the second-to-last tab.
        base.UpdateNavigationButtons();

        // Update the visual state of the tab button page buttons
        previousTabButtonPageButton.SetActive(loopTabs || selectedTabButtonPage.IsPositive());
        nextTabButtonPageButton.SetActive(loopTabs || selectedTabButtonPage < numberOfTabButtonPages - 1);
    }

    public override void SetPageSelected(int selectedPage) {
        // The level details use currentInteriorLevel, which reads the selectedPage field, not this
        // parameter.
        base.SetPageSelected(selectedPage);

        // Update the active indexes to the name button
        levelSelectHeader.SetPageSelected(selectedPage, numberOfPages);

        // Update the level statistics
        levelSelectContent.UpdateLevelInformation(currentInteriorLevel);
    }

    /// <summary>
    /// Visits the level of the currently selected level
    /// Only closes the tab if the level was already active
    /// </summary>
    public void VisitLevel(bool saveAndQuit = false) {
        // Captured before the sidebar tab closes, then compared with the active interior.
        Interior levelToVisit = currentInteriorLevel;
        bool islandAlreadyVisited = levelToVisit.Equals(RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior);

        // The tab closes either way, whether or not a new level is loaded.
        RENVEVIAManagerInstance<UIManager>.Instance.HandleAction<SidebarMenu>((s) => s.CloseTab(levelToVisit));

        // The level is already active, just close the tab and return
        if(islandAlreadyVisited) {
            return;
        }

        // If the player is currently in the interior world, transition to the worldmap
        if(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView)) {
            // In the interior view, the current interior is cleared before the new one is set.
            RENVEVIAManagerInstance<WorldMapManager>.Instance.SetInterior(null);
        }

        levelToVisit.IsPlayable = true;
        RENVEVIAManagerInstance<WorldMapManager>.Instance.SetInterior(levelToVisit);
        // Starts the current quest of whichever interior is active once SetInterior has run.
        RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.CurrentQuest.StartQuest();
    }
    #endregion

    /// <summary>
    /// Closes the object
    /// </summary>
    public override void Close() {
        // Disable UI buttons
        levelSelectContent.Disable();

        // Enable interior objects
        if(RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView) && !RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.ObjectHolder.gameObject.activeSelf) {
            // In the interior view, after the content buttons are disabled, turns the active
            // interior's object holder back on if it was hidden.
            RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.ObjectHolder.gameObject.SetActive(true);
        }
    }
}
