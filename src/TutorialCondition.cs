/*
 * Evaluates one tutorial step condition against the UI, the active quest or the inventory sidebar,
 * as chosen by conditionTarget. HandleCondition dispatches to the matching handler, which reads
 * live game state and stores the result in a per-target flag. ConditionMet only returns that
 * stored flag, so HandleCondition has to run before it is read. UI and inventory objects are
 * looked up lazily and cached, and a Clicked UI condition is met through a click callback rather
 * than by polling.
 */
using System;
using UnityEngine;

/// <summary>
/// Tutorial condition definition
/// </summary>
[Serializable]
public class TutorialCondition : RENVEVIAClass
{
    #region Enums
    /// <summary>
    /// Condition target
    /// </summary>
    public enum ConditionTargets
    {
        UI, Quest, Inventory
    }

    /// <summary>
    /// UI states
    /// </summary>
    public enum UIConditions
    {
        Active, Inactive, Clicked
    }

    /// <summary>
    /// Quest states
    /// </summary>
    public enum QuestConditions
    {
        QuestCompleted, ObjectiveCompleted, ObjectiveActive
    }

    /// <summary>
    /// Inventory conditions
    /// </summary>
    public enum InventoryConditions
    {
        Active, Inactive, IsAssigned, IsNotAssigned
    }
    #endregion

    #region Editor
    /// <summary>
    /// Selects which of the three groups below is used; every handler ignores the fields of the
    /// other groups.
    /// </summary>
    [HideInInspector, SerializeField]
    private ConditionTargets conditionTarget = default(ConditionTargets);

    #region UI
    /// <summary>
    /// Active and Inactive are polled in HandleUICondition; Clicked is only set through
    /// HandleClicked from the click hook installed in UiObject.
    /// </summary>
    [HideInInspector, SerializeField]
    private UIConditions uiCondition = default(UIConditions);

    /// <summary>
    /// The type of this UI object
    /// </summary>
    [HideInInspector, SerializeField]
    private UIObject.ObjectTypes uiObjectType = default(UIObject.ObjectTypes);

    /// <summary>
    /// The object name
    /// </summary>
    [HideInInspector, SerializeField]
    private string uiObjectName;

    /// <summary>
    /// The object path
    /// </summary>
    [HideInInspector, SerializeField]
    private string uiObjectPath;
    #endregion

    #region Quest
    /// <summary>
    /// Applies only when the active interior matches interiorId and its current quest matches
    /// questId.
    /// </summary>
    [HideInInspector, SerializeField]
    private QuestConditions questCondition = default(QuestConditions);

    /// <summary>
    /// The identifier of the this interior object
    /// </summary>
    [HideInInspector, SerializeField]
    private string interiorId;

    /// <summary>
    /// The questline id.
    /// </summary>
    [HideInInspector, SerializeField]
    private string questId;

    /// <summary>
    /// The objective ids.
    /// </summary>
    [HideInInspector, SerializeField]
    private string[] objectiveIds;
    #endregion

    #region Inventory
    /// <summary>
    /// The inventory mode
    /// </summary>
    [HideInInspector, SerializeField]
    private InventoryTab.InventoryModes inventoryMode = default(InventoryTab.InventoryModes);

    /// <summary>
    /// Compared with the inventory tab's current mode and, for Active and Inactive, with which
    /// sidebar tab is open.
    /// </summary>
    [HideInInspector, SerializeField]
    private InventoryConditions inventoryCondition = default(InventoryConditions);
    #endregion
    #endregion

    #region Caching
    /// <summary>
    /// Runtime-only cache, not stored with the serialized data; filled on the first successful
    /// lookup in UiObject.
    /// </summary>
    [NonSerialized]
    private UIObject uiObject = null;

    [NonSerialized]
    private bool uiConditionHandled = false;

    [NonSerialized]
    private bool questConditionHandled = false;

    [NonSerialized]
    private InventoryTab inventoryTabObject = null;

    [NonSerialized]
    private bool inventoryConditionHandled = false;
    #endregion

    #region Properties
    /// <summary>
    /// Gets the UI object.
    /// </summary>
    public UIObject UiObject
    {
        get
        {
            // A failed lookup leaves the cache empty, so the manager is queried again on the next
            // access until the object exists.
            if (uiObject.IsNullOrEmpty())
            {
                uiObject = RENVEVIAManagerInstance<UIManager>.Instance.Get(uiObjectName, uiObjectType);
                if (uiObject.Exists() && uiCondition.Equals(UIConditions.Clicked))
                {
                    // The click hook is installed once, when the object is first found, so a click
                    // before this property's first access does not reach HandleClicked.
                    uiObject.transform.FindChild(uiObjectPath).GetComponent<UIEventTrigger>().tutorialClickAction = () => { HandleClicked(); };
                }
            }
            return uiObject;
        }
    }

    /// <summary>
    /// Gets the inventory tab object.
    /// </summary>
    public InventoryTab InventoryTabObject
    {
        get
        {
            // Same lazy caching as UiObject: the sidebar menu is queried on each access until an
            // inventory tab is obtained.
            if (inventoryTabObject.IsNullOrEmpty())
            {
                SidebarMenu menu = RENVEVIAManagerInstance<UIManager>.Instance.Get<SidebarMenu>();
                if (menu.Exists()) { inventoryTabObject = menu.GetSidebarTab<InventoryTab>(); }
            }
            return inventoryTabObject;
        }
    }

    /// <summary>
    /// Gets a value indicating whether [condition met].
    /// </summary>
    public bool ConditionMet
    {
        get
        {
            switch (conditionTarget)
            {
                case ConditionTargets.UI: return uiConditionHandled;
                case ConditionTargets.Quest: return questConditionHandled;
                case ConditionTargets.Inventory: return inventoryConditionHandled;
                default: return false;
            }
        }
    }
    #endregion

    #region Member: HandleCondition
    public void HandleCondition()
    {
        switch (conditionTarget)
        {
            case ConditionTargets.UI: HandleUICondition(); break;
            case ConditionTargets.Quest: HandleQuestCondition(); break;
            case ConditionTargets.Inventory: HandleInventoryCondition(); break;
        }
    }
    #endregion

    #region Member: HandleUICondition
    /// <summary>
    /// Handles the UI condition.
    /// </summary>
    public void HandleUICondition()
    {
        // Returns without changing the flag while the UI object cannot be found.
        if (UiObject.IsNullOrEmpty()) { return; }
        // Clicked has no case here, so polling leaves its flag untouched.
        switch (uiCondition)
        {
            case UIConditions.Active: uiConditionHandled = UiObject.ActiveForTutorial; break;
            case UIConditions.Inactive: uiConditionHandled = !UiObject.ActiveForTutorial; break;
        }
    }
    #endregion

    #region Member: HandleQuestCondition
    /// <summary>
    /// Handles the quest condition.
    /// </summary>
    public void HandleQuestCondition()
    {
        // Make sure the active quest is the same as the one that is being referenced.
        if (RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.IsNullOrEmpty() ||
            !RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.Id.Equals(interiorId)) { return; }
        // Reached only when the active interior is the configured one; a mismatch, like a
        // different current quest below, returns early and keeps the previous flag value.
        Quest quest = RENVEVIAManagerInstance<WorldMapManager>.Instance.ActiveInterior.CurrentQuest;
        if (!quest.Id.Equals(questId)) { return; }

        switch (questCondition)
        {
            case QuestConditions.QuestCompleted: questConditionHandled = quest.QuestState.Equals(Quest.QuestStates.Completed); break;

            // True only if no listed objective is found with a state below Completed, relying on
            // the enum order of ObjectiveStates; missing ids count as met. Example: ids a and b, a
            // Completed, b earlier: a sets true, b sets false and stops. An empty array leaves the
            // flag unchanged.
            case QuestConditions.ObjectiveCompleted:
                foreach (string objectiveId in objectiveIds)
                {
                    Objective objective = quest.Objectives.Find(o => o.Id.Equals(objectiveId));
                    if (objective.Exists() && (short)objective.ObjectiveState < (short)Objective.ObjectiveStates.Completed)
                    {
                        questConditionHandled = false;
                        break;
                    }
                    else
                    {
                        questConditionHandled = true;
                    }
                }
                break; 

            // True as soon as one listed objective is found with a state below Completed, and the
            // loop stops there; if none qualifies the flag ends false, and an empty array leaves
            // it unchanged.
            case QuestConditions.ObjectiveActive:
                foreach (string objectiveId in objectiveIds)
                {
                    // So the first of the objects that is active triggers it...
                    Objective objective = quest.Objectives.Find(o => o.Id.Equals(objectiveId));
                    if (objective.Exists() && (short)objective.ObjectiveState < (short)Objective.ObjectiveStates.Completed)
                    {
                        questConditionHandled = true;
                        break;
                    }
                    else
                    {
                        questConditionHandled = false;
                    }
                }
                break;
        }
    }
    #endregion

    #region Member: HandleInventoryCondition
    public void HandleInventoryCondition()
    {
        // Returns without changing the flag while no inventory tab can be found.
        if (InventoryTabObject.IsNullOrEmpty()) { return; }
        switch (inventoryCondition)
        {
            // Met when the sidebar's open tab is an inventory tab and the cached tab's mode equals
            // inventoryMode.
            case InventoryConditions.Active: 
                inventoryConditionHandled = RENVEVIAManagerInstance<UIManager>.Instance.Get<SidebarMenu>().ActiveSidebarTab.Exists() && 
                    (RENVEVIAManagerInstance<UIManager>.Instance.Get<SidebarMenu>().ActiveSidebarTab is InventoryTab) && InventoryTabObject.InventoryMode.Equals(inventoryMode);
                break;

            // Met when any Active check fails or the active pages view has no badge object, so an
            // open matching tab without a badge also counts as inactive.
            case InventoryConditions.Inactive: 
                inventoryConditionHandled = RENVEVIAManagerInstance<UIManager>.Instance.Get<SidebarMenu>().ActiveSidebarTab.IsNullOrEmpty() ||
                    !(RENVEVIAManagerInstance<UIManager>.Instance.Get<SidebarMenu>().ActiveSidebarTab is InventoryTab) ||
                    !InventoryTabObject.InventoryMode.Equals(inventoryMode) ||
                    InventoryTabObject.ActivePagesView.GetBadgeObject().IsNullOrEmpty(); 
                break;

            // Compares modes only, whether or not the inventory tab is open.
            case InventoryConditions.IsAssigned: 
                inventoryConditionHandled = InventoryTabObject.InventoryMode.Equals(inventoryMode);
                break;

            case InventoryConditions.IsNotAssigned: 
                inventoryConditionHandled = !InventoryTabObject.InventoryMode.Equals(inventoryMode);
                break;
        }
    }
    #endregion

    #region Member: HandleClikced
    /// <summary>
    /// Handles this instance.
    /// </summary>
    public void HandleClicked()
    {
        // Called from the click hook; this is the only place a Clicked condition becomes met.
        uiConditionHandled = true;
    }
    #endregion

    /// <summary>
    /// Resets results only; cached UI and inventory objects and an installed click hook stay, so a
    /// later click marks the condition met again.
    /// </summary>
    public override void Clear()
    {
        uiConditionHandled = false;
        questConditionHandled = false;
        inventoryConditionHandled = false;
    }
}
