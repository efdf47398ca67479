/*
 * Places a tutorial arrow at the given local offset and shows only the child named after the
 * target direction, hiding the child for every other Directions value.
 */
using UnityEngine;

public class TutorialArrow : UIObject
{

    public void Initialize(Vector3 positionOffset, TutorialFeedback.Directions targetDirection)
    {
        transform.localPosition = positionOffset;

        foreach (TutorialFeedback.Directions direction in System.Enum.GetValues(typeof(TutorialFeedback.Directions)))
            transform.FindChild(direction.ToString()).gameObject.SetActive(targetDirection.Equals(direction));
    }

}
