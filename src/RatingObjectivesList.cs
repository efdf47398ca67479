/*
 * Fixed pool of rating objective rows. Initialize loads the row prefab whose path includes the
 * rating status name and creates maximumRatingObjectives disabled rows under the table.
 * UpdateRatingObjectives fills rows from the front, disables the rest and then flags the table to
 * reposition.
 */
using System.Collections.Generic;
using UnityEngine;

public class RatingObjectivesList : UIObject
{

    private UITable ratingObjectivesTable;

    [SerializeField]
    [Tooltip("Maximum number of rating objectives shown")]
    private int maximumRatingObjectives = 8;

    private List<RatingObjectiveField> ratingObjectiveFields = new List<RatingObjectiveField>();

    public void Initialize(RatingObjective.RatingStatuses ratingStatus)
    {
        base.Initialize();

        ratingObjectivesTable = transform.FindChild("RatingObjectivesTable").GetComponent<UITable>();

        var objectiveField = Resources.Load<RatingObjectiveField>(string.Format("Prefabs/Objects/Menus/Tabs/Objects/{0}RatingObjectiveField", ratingStatus));

        // Because the loop checks the list count, a second Initialize call adds no rows beyond the
        // maximum.
        while (ratingObjectiveFields.Count < maximumRatingObjectives)
        {
            var listField = InstantiateUIObject<RatingObjectiveField>(objectiveField,
            ratingObjectivesTable.transform,
            ratingObjectiveFields.Count.FormatId(string.Format("{0}RatingObjectiveField", ratingStatus)),
            f =>
            {
                f.Initialize();

            }, false);
            ratingObjectiveFields.Add(listField);

            listField.Disable();
        }
    }

    public void UpdateRatingObjectives(List<RatingObjective> ratingObjectives)
    {
        for (int i = 0; i < ratingObjectiveFields.Count; i++)
        {
            // Objectives beyond the pool size are not shown: with 10 objectives and 8 rows,
            // indices 8 and 9 are dropped. When IsFilled is false, every row is disabled.
            if (ratingObjectives.IsFilled() && ratingObjectives.Count > i)
            {
                ratingObjectiveFields[i].UpdateRatingObjective(ratingObjectives[i]);
            }
            else ratingObjectiveFields[i].Disable();
        }

        // Asks the table to lay out again after rows were enabled or disabled.
        ratingObjectivesTable.repositionNow = true;
    }

}
