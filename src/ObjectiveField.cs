/*
 * Shows one objective row: its text, progress ratio, icon or item preview, and a completed marker.
 * Initialize must run before UpdateObjective.
 */
using UnityEngine;

public class ObjectiveField : UIObject
{
    #region Fields

    private UISprite iconSprite;

    private UILabel objectiveLabel;
    private UILabel ratioLabel;

    private ItemObjectPreview objectPreview;

    private GameObject completedObject;

    #endregion

    public override void Initialize()
    {
        base.Initialize();

        iconSprite = transform.FindChild("Content/ObjectiveIconHolder/ObjectiveIconSprite").GetComponent<UISprite>();

        objectiveLabel = transform.FindChild("Content/ObjectiveLabel").GetComponent<UILabel>();
        ratioLabel = transform.FindChild("Content/ObjectiveRatio").GetComponent<UILabel>();

        objectPreview = transform.FindChild("Content/ObjectiveIconHolder/ItemObjectPreview").GetComponent<ItemObjectPreview>();

        completedObject = transform.FindChild("Content/Completed").gameObject;

        objectPreview.Initialize();
    }


    public void UpdateObjective(Objective objective)
    {
        // Enabled first so that a field the list disabled earlier becomes visible again when it is
        // reused.
        Enable();

        objectiveLabel.text = objective.FormattedObjectiveString(true, false);
        ratioLabel.text = objective.CurrentRatio;

        objective.UpdateObjectiveIcon(objectPreview, iconSprite);

        // The comparison relies on the declared order of ObjectiveStates, so any state at or after
        // Completed shows the marker.
        completedObject.SetActive(objective.ObjectiveState >= Objective.ObjectiveStates.Completed);
        // The newly-completed flag is cleared once the objective has been shown here.
        objective.NewlyCompleted = false;
    }
}
