/*
 * Shows the details of one selectable level: the quest title and description, the objectives list,
 * a reward button per objective status, and a 3D preview of the level's interior seen through a
 * dedicated camera. Initialize must run first; it looks up the child widgets by fixed paths and
 * creates the camera and the reward buttons. After that, UpdateGraphics recolours the panel for
 * the chosen day, UpdateLevelInformation fills in the text and swaps the preview, and Enable and
 * Disable switch the preview camera and preview root on and off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class LevelSelectContent : UIObject
{
    #region Fields

    private GameObject visitButton;
    private GameObject notAvailableButton;

    private UILabel titleLabel;
    private UILabel descriptionLabel;

    private ObjectivesList objectivesList;

    private Interior currentInteriorPreview;

    /// <summary>
    /// Sprites keyed by name so UpdateGraphics can recolour them; the keys added in Initialize must
    /// match the ones read there exactly.
    /// </summary>
    private Dictionary<string, UISprite> uiSprites = new Dictionary<string, UISprite>();
    /// <summary>
    /// One reward button per ObjectiveStatuses value, filled in by UpdateLevelInformation.
    /// </summary>
    private Dictionary<Objective.ObjectiveStatuses, QuestRewardButton> rewardButtons = new Dictionary<Objective.ObjectiveStatuses, QuestRewardButton>();

    private Camera previewCamera;

    private Vector3 contentPosition;

    private DailyStatisticsButton buttonStatistics;

    #endregion

    public override void Initialize()
    {
        base.Initialize();

        visitButton = transform.FindChild("LevelInfo/RightColumn/VisitButton").gameObject;
        notAvailableButton = transform.FindChild("LevelInfo/RightColumn/NotAvailableButton").gameObject;

        titleLabel = transform.FindChild("LevelInfo/TitleBar/TitleLabel").GetComponent<UILabel>();
        descriptionLabel = transform.FindChild("LevelInfo/RightColumn/DescriptionLabel").GetComponent<UILabel>();

        objectivesList = transform.FindChild("LevelInfo/LeftColumn/ObjectivesList").GetComponent<ObjectivesList>();

        // Remembers the position from the scene layout so Enable can apply its shift to this base
        // and not to a position it already shifted.
        contentPosition = transform.localPosition;

        buttonStatistics = notAvailableButton.transform.FindChild("ButtonContent").GetComponent<DailyStatisticsButton>();

        uiSprites.Add("TitleBarSprite", transform.FindChild("LevelInfo/TitleBar/Background/BackgroundSprite").GetComponent<UISprite>());
        uiSprites.Add("TitleBarCorrectionSprite", transform.FindChild("LevelInfo/TitleBar/Background/BackgroundCorrectionSprite").GetComponent<UISprite>());

        uiSprites.Add("ContentShadow", transform.FindChild("LevelInfo/Background/ShadowSprite").GetComponent<UISprite>());

        uiSprites.Add("NextLevelButtonSprite", transform.FindChild("NextPageButton/PageButtonBackground/BackgroundSprite").GetComponent<UISprite>());
        uiSprites.Add("NextLevelButtonShadow", transform.FindChild("NextPageButton/PageButtonBackground/ShadowSprite").GetComponent<UISprite>());
        uiSprites.Add("PreviousLevelButtonSprite", transform.FindChild("PreviousPageButton/PageButtonBackground/BackgroundSprite").GetComponent<UISprite>());
        uiSprites.Add("PreviousLevelButtonShadow", transform.FindChild("PreviousPageButton/PageButtonBackground/ShadowSprite").GetComponent<UISprite>());

        uiSprites.Add("NotAvailableButtonBackground", notAvailableButton.transform.Find("ButtonBackground/BackgroundSprite").GetComponent<UISprite>());
        uiSprites.Add("NotAvailableButtonShadow", notAvailableButton.transform.Find("ButtonBackground/ShadowSprite").GetComponent<UISprite>());
        uiSprites.Add("InactiveSpriteRightColumn", transform.FindChild("LevelInfo/RightColumn/InactiveSprite").GetComponent<UISprite>());
        uiSprites.Add("InactiveSpriteLeftColumn", transform.FindChild("LevelInfo/LeftColumn/InactiveSprite").GetComponent<UISprite>());

        // The objectives list is initialized here so its fields exist before UpdateObjectives is
        // called.
        objectivesList.Initialize();

        // The preview camera is created once and parented under WorldMapManager's preview
        // transform; ResetLocal puts it at that parent's origin before any quest camera settings
        // are applied.
        previewCamera = Instantiate(Resources.Load<Camera>("Prefabs/Cameras/InteriorPreviewCamera"));
        previewCamera.gameObject.name = "InteriorPreviewCamera";
        previewCamera.transform.parent = WorldMapManager.Instance.InteriorPreviewTransform;
        previewCamera.transform.ResetLocal();

        UIGrid grid = transform.FindChild("LevelInfo/RightColumn/Rewards").GetComponent<UIGrid>();

        QuestRewardButton rewardButtonPrefab = Resources.Load<QuestRewardButton>("Prefabs/Objects/Menus/Tabs/Objects/QuestRewardButton");

        // Makes one button for each enum value, named from the value with "sButton" appended, so
        // MainObjective gives "MainObjectivesButton".
        foreach (Objective.ObjectiveStatuses objectiveStatus in Enum.GetValues(typeof(Objective.ObjectiveStatuses)))
        {
            QuestRewardButton rewardButton = InstantiateUIObject(rewardButtonPrefab, grid.transform, string.Format("{0}sButton", objectiveStatus), delegate(QuestRewardButton b) { b.Initialize(); }, false);

            rewardButtons.Add(objectiveStatus, rewardButton);
        }

        // Reposition runs after every button is added so the grid lays them all out together.
        grid.Reposition();
    }


    public override void Enable()
    {
        // In the interior view the panel moves left by half the sidebar close button's width;
        // elsewhere it sits at its stored position.
        transform.localPosition = new Vector3(contentPosition.x - (GameManager.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView) ? UIManager.Instance.Get<SidebarMenu>().CloseButtonWidth * 0.5f : 0f), contentPosition.y, contentPosition.z);

        previewCamera.gameObject.SetActive(true);
        WorldMapManager.Instance.InteriorPreviewTransform.gameObject.SetActive(true);
    }


    public override void Disable()
    {
        // The preview interior is destroyed on disable, so the next UpdateLevelInformation sees a
        // null preview and builds it again.
        if (currentInteriorPreview.Exists())
        {
            currentInteriorPreview.Destroy(true);
            currentInteriorPreview = null;
        }

        previewCamera.gameObject.SetActive(false);
        WorldMapManager.Instance.InteriorPreviewTransform.gameObject.SetActive(false);
    }


    /// <summary>
    /// Recolours the panel from a day's settings, and uses IsToday to choose between the visit
    /// button and the not-available button with its inactive overlays.
    /// </summary>
    public void UpdateGraphics(WorldMapDaySettings currentDailySettings)
    {
        uiSprites["TitleBarSprite"].color = currentDailySettings.ContentTitleBarColor;
        uiSprites["TitleBarCorrectionSprite"].color = currentDailySettings.ContentTitleBarColor;

        uiSprites["ContentShadow"].color = currentDailySettings.ContentShadowColor;

        uiSprites["NextLevelButtonSprite"].color = currentDailySettings.LevelButtonColor;
        uiSprites["NextLevelButtonShadow"].color = currentDailySettings.LevelButtonShadowColor;
        uiSprites["PreviousLevelButtonSprite"].color = currentDailySettings.LevelButtonColor;
        uiSprites["PreviousLevelButtonShadow"].color = currentDailySettings.LevelButtonShadowColor;

        uiSprites["NotAvailableButtonBackground"].color = currentDailySettings.ContentInactiveButtonColor;
        uiSprites["NotAvailableButtonShadow"].color = currentDailySettings.ContentInactiveButtonShadowColor;
        uiSprites["InactiveSpriteRightColumn"].gameObject.SetActive(!currentDailySettings.IsToday);
        uiSprites["InactiveSpriteLeftColumn"].gameObject.SetActive(!currentDailySettings.IsToday);

        visitButton.SetActive(currentDailySettings.IsToday);
        notAvailableButton.SetActive(!currentDailySettings.IsToday);

        // Statistics are only refreshed for a day other than today, because the statistics button
        // is hidden otherwise.
        if (!currentDailySettings.IsToday)
        {
            buttonStatistics.UpdateStatistics(currentDailySettings);
        }
    }


    public void UpdateTime(WorldMapDaySettings currentDailySettings)
    {
        buttonStatistics.UpdateStatistics(currentDailySettings);
    }


    /// <summary>
    /// If the level's quest is null or empty the method returns before touching anything, so the
    /// panel keeps the previous level's text and preview.
    /// </summary>
    public void UpdateLevelInformation(Interior currentInteriorLevel)
    {
        Quest currentInteriorQuest = currentInteriorLevel.CurrentQuest;

        if (currentInteriorQuest.IsNullOrEmpty()) { return; }

        titleLabel.text = currentInteriorQuest.DisplayName;
        descriptionLabel.text = currentInteriorQuest.Description;

        // The title and description are written from the quest reference taken before
        // UpdateCurrentQuest is called, and the objectives and rewards below use that same
        // reference.
        currentInteriorLevel.UpdateCurrentQuest();

        objectivesList.UpdateObjectives(currentInteriorQuest.Objectives);

        // These lookups always succeed because Initialize added a button for every
        // ObjectiveStatuses value.
        rewardButtons[Objective.ObjectiveStatuses.MainObjective].UpdateButton(currentInteriorQuest.MainQuestReward);
        rewardButtons[Objective.ObjectiveStatuses.OptionalObjective].UpdateButton(currentInteriorQuest.OptionalQuestReward);

        UIManager.Instance.HandleAction<SidebarMenu>(delegate(SidebarMenu s) { s.UpdateCloseButton(GameManager.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView)); });

        // The preview is only rebuilt when the level differs from the one now previewed; asking
        // again for the same level changes only the text, rewards and sidebar.
        if (currentInteriorPreview != currentInteriorLevel)
        {
            if (currentInteriorPreview.Exists())
            {
                currentInteriorPreview.Destroy(true);
                currentInteriorPreview = null;
            }

            // A level other than the active interior gets its own preview built by a coroutine,
            // with the active interior's objects hidden while in interior view. For the active
            // interior, its existing objects are shown again and currentInteriorPreview stays
            // null, so this branch runs again on the next call.
            if (WorldMapManager.Instance.ActiveInterior != currentInteriorLevel)
            {
                if(GameManager.Instance.CurrentGameState.Equals(GameManager.GameStates.InteriorView) && WorldMapManager.Instance.ActiveInterior.ObjectHolder.gameObject.activeSelf) { WorldMapManager.Instance.ActiveInterior.ObjectHolder.gameObject.SetActive(false); }

                currentInteriorPreview = currentInteriorLevel;

                StartCoroutine(currentInteriorLevel.BuildAsync(this));
            }
            else
            {
                if (!WorldMapManager.Instance.ActiveInterior.ObjectHolder.gameObject.activeSelf) { WorldMapManager.Instance.ActiveInterior.ObjectHolder.gameObject.SetActive(true); }
            }

            // The camera settings come from the level's CurrentInteriorQuest and are applied on
            // both paths.
            currentInteriorLevel.CurrentInteriorQuest.InteriorCameraSettings.SetCameraSettings(previewCamera);
        }
    }
}
