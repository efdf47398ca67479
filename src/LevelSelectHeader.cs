/*
 * Manages the level-select header: the background, the next and previous day buttons, the daily
 * statistics header and a row of tab buttons, one per page within a group of pages.
 * Initialize(maxNumberOfPages) must run first to create the tabs. After that, SetTabButtons
 * decides which tabs are visible and which page each one opens, and SetPageSelected marks the
 * chosen tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectHeader : UIObject
{
    #region Fields

    private Transform nextDayButton;
    private Vector3 nextDayButtonPosition;

    private UITable tabButtonTable;

    private List<LevelSelectTabButton> tabButtons = new List<LevelSelectTabButton>();
    private Dictionary<string, UISprite> uiSprites = new Dictionary<string, UISprite>();

    private DailyStatisticsHeader headerStatistics;

    #endregion

    public void Initialize(int maxNumberOfPages)
    {
        base.Initialize();

        // In AllLevelsMode the header loads the "Legacy" variant of the tab button prefab and
        // hides the statistics header.
        bool isLegacyMode = BuildProfile.Instance.CastawayHomeSettings.WorldMapMode.Equals(CastawayHomeSettings.WorldMapModes.AllLevelsMode);

        LevelSelectTabButton levelSelectTabButtonPrefab = Resources.Load<LevelSelectTabButton>(string.Format("Prefabs/Objects/Menus/Tabs/Objects/LevelSelectTabButton{0}", isLegacyMode ? "Legacy" : string.Empty));

        nextDayButton = transform.FindChild("NextPageButton");
        // Stored so Enable can always shift from the layout position and not from an already
        // shifted one.
        nextDayButtonPosition = nextDayButton.transform.localPosition;

        headerStatistics = transform.FindChild("DailyStatisticsHeader").GetComponent<DailyStatisticsHeader>();

        headerStatistics.Initialize();

        if(isLegacyMode) { headerStatistics.gameObject.SetActive(false); }

        uiSprites.Add("HeaderBackground", transform.FindChild("LevelSelectHeaderBackground/BackgroundSprite").GetComponent<UISprite>());
        uiSprites.Add("HeaderShadow", transform.FindChild("LevelSelectHeaderBackground/ShadowSprite").GetComponent<UISprite>());

        uiSprites.Add("NextDayButtonSprite", transform.FindChild("NextPageButton/PageButtonBackground/BackgroundSprite").GetComponent<UISprite>());
        uiSprites.Add("PreviousDayButtonSprite", transform.FindChild("PreviousPageButton/PageButtonBackground/BackgroundSprite").GetComponent<UISprite>());

        tabButtonTable = transform.FindChild("LevelSelectTabs/Table").GetComponent<UITable>();

        // The number of tabs is fixed here; later calls only enable or disable these tabs and
        // never create more.
        for (int i = 0; i < maxNumberOfPages; i++)
        {
            LevelSelectTabButton tabButton = InstantiateUIObject(levelSelectTabButtonPrefab, tabButtonTable.transform, string.Format("{0}_LevelSelectTabButton", (i + 1).FormatId(3)), delegate(LevelSelectTabButton s) { s.Initialize(); }, false);

            tabButtons.Add(tabButton);
        }
    }


    public override void Enable()
    {
        // In the interior view the next-day button moves left by the full close button width, so
        // it clears the sidebar's close button.
        nextDayButton.localPosition = new Vector3(nextDayButtonPosition.x - (GameManager.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView) ? UIManager.Instance.Get<SidebarMenu>().CloseButtonWidth : 0f), nextDayButtonPosition.y, nextDayButtonPosition.z);

        // Asks the table to lay itself out again, because the set of visible tabs may have changed
        // while the header was hidden.
        tabButtonTable.repositionNow = true;
    }


    public override void Disable()
    {
       
    }


    public void UpdateGraphics(WorldMapDaySettings currentDailySettings, WorldMapDaySettings previousDailySettings, WorldMapDaySettings nextDailySettings)
    {
        // Only the colour comes from the day settings; the sprite's existing alpha is passed to
        // GetColorWithAlpha so transparency set in the layout is kept.
        uiSprites["HeaderBackground"].color = currentDailySettings.HeaderBarColor.GetColorWithAlpha(uiSprites["HeaderBackground"].color.a);
        uiSprites["HeaderShadow"].color = currentDailySettings.TabActiveHighlightColor.GetColorWithAlpha(uiSprites["HeaderShadow"].color.a);

        // Each arrow takes its colour from the day it leads to, not from the current day.
        uiSprites["NextDayButtonSprite"].color = nextDailySettings.NextDayButtonColor;
        uiSprites["PreviousDayButtonSprite"].color = previousDailySettings.PreviousDayButtonColor;

        headerStatistics.UpdateStatistics(currentDailySettings);
    }


    public void UpdateTime(WorldMapDaySettings currentDailySettings)
    {
        headerStatistics.UpdateTime(currentDailySettings);
    }


    /// <summary>
    /// Tabs show pages in groups of numberOfPages. Tab i opens page i + selectedTabButtonPage *
    /// numberOfPages; with 5 per group and group 1, tab 0 opens page 5. The bound compared against
    /// i comes from numberOfPages.Max applied to the pages left after the earlier groups.
    /// </summary>
    public void SetTabButtons(WorldMapDaySettings currentDailySettings, int numberOfPages, int numberOfAvailablePages, int selectedTabButtonPage)
    {
        for (int i = 0; i < tabButtons.Count; i++)
        {
            if (i < numberOfPages.Max(numberOfAvailablePages - selectedTabButtonPage * numberOfPages))
            {
                tabButtons[i].Set(i + selectedTabButtonPage * numberOfPages);
                // Tab sprites are only recoloured per day in DailyLevelsMode; in other modes they
                // keep their prefab colours.
                switch (BuildProfile.Instance.CastawayHomeSettings.WorldMapMode)
                {
                    case CastawayHomeSettings.WorldMapModes.DailyLevelsMode: { tabButtons[i].UpdateSprites(currentDailySettings); break; }
                }
                tabButtons[i].Enable();
            }
            else { tabButtons[i].Disable(); }
        }
    }


    public void SetPageSelected(int selectedPage, int numberOfPages)
    {
        // Every tab is set inactive first, so exactly one tab ends up active.
        tabButtons.HandleAction(delegate(LevelSelectTabButton b) { b.UpdateState(false); });

        // The page is turned into a tab position within its group, so page 7 with 5 per group
        // selects tab 2; numberOfPages must not be zero.
        tabButtons[selectedPage % numberOfPages].UpdateState(true);

        tabButtonTable.repositionNow = true;
    }
}
