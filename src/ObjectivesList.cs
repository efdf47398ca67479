/*
 * Keeps a fixed pool of objective fields, sized by the serialized maximum. It fills the pool from
 * a quest's objective list, renames the fields by their status and count, and shows a main or
 * optional banner only when an objective of that kind is present.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectivesList : UIObject
{
    #region Fields

    [SerializeField, Tooltip("Maximum number of objectives shown")]
    private int maximumObjectives;

    private List<ObjectiveField> objectiveFields = new List<ObjectiveField>();

    private UITable objectivesTable;

    private GameObject mainObjectiveBanner;
    private GameObject optionalObjectiveBanner;

    #endregion

    public override void Initialize()
    {
        base.Initialize();

        objectivesTable = transform.FindChild("ObjectivesTable").GetComponent<UITable>();

        mainObjectiveBanner = objectivesTable.transform.FindChild("MainObjectiveBanner").gameObject;
        optionalObjectiveBanner = objectivesTable.transform.FindChild("OptionalObjectiveBanner").gameObject;

        ObjectiveField objectiveFieldPrefab = Resources.Load<ObjectiveField>("Prefabs/Objects/Menus/Tabs/Objects/ObjectiveField");

        // The pool is created once; with a maximum of 0 no fields exist and no objectives can be
        // shown.
        while (objectiveFields.Count < maximumObjectives)
        {
            ObjectiveField objectiveField = InstantiateUIObject(objectiveFieldPrefab, objectivesTable.transform, objectiveFields.Count.FormatId("ObjectiveField", 3), delegate(ObjectiveField o) { o.Initialize(); }, true);

            objectiveFields.Add(objectiveField);

            objectiveField.Disable();
        }
    }


    /// <summary>
    /// Objectives past the pool size are ignored, and pool slots past the objective count are
    /// disabled; a null or empty list disables every field.
    /// </summary>
    public void UpdateObjectives(List<Objective> objectives)
    {
        int numberOfMainObjectives = 0;
        int numberOfOptionalObjectives = 0;

        for (int i = 0; i < objectiveFields.Count; i++)
        {
            if (objectives.IsFilled() && objectives.Count > i)
            {
                objectiveFields[i].UpdateObjective(objectives[i]);

                switch (objectives[i].ObjectiveStatus)
                {
                    // Fields are renamed per kind with a running count, so the second main
                    // objective becomes "MainObjectiveField#1". A field whose status matches
                    // neither case keeps its old name.
                    case Objective.ObjectiveStatuses.MainObjective: { objectiveFields[i].name = string.Format("MainObjectiveField#{0}", numberOfMainObjectives); numberOfMainObjectives++; break; }
                    case Objective.ObjectiveStatuses.OptionalObjective: { objectiveFields[i].name = string.Format("OptionalObjectiveField#{0}", numberOfOptionalObjectives); numberOfOptionalObjectives++; break; }
                }
            }
            else
            {
                objectiveFields[i].Disable();
            }
        }

        mainObjectiveBanner.SetActive(numberOfMainObjectives.IsPositive());
        optionalObjectiveBanner.SetActive(numberOfOptionalObjectives.IsPositive());

        // Relayout is requested after fields and banners change visibility.
        objectivesTable.repositionNow = true;
    }
}
