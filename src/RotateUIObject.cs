/*
 * Spins its transform while enabled. Each enable restores the rotation captured at initialization
 * and starts a loop that adds eulerAngles per step, and disabling stops that loop.
 */
using System.Collections;
using UnityEngine;

public class RotateUIObject : RENVEVIAMonoBehaviour
{

    [SerializeField]
    private Vector3 eulerAngles;

    [SerializeField]
    private float updateTime;

    private Vector3 defaultEulerAngles;

    public override void Initialize()
    {
        base.Initialize();

        defaultEulerAngles = transform.eulerAngles;
    }

    private void OnEnable()
    {
        if (!initialized)
            Initialize();

        // Resetting here makes every enable start from the same orientation instead of where the
        // last spin stopped.
        transform.eulerAngles = defaultEulerAngles;

        StartCoroutine("HandleRotation");
    }

    private IEnumerator HandleRotation()
    {
        while (true)
        {
            transform.eulerAngles += eulerAngles;

            // A non-positive updateTime waits one frame per step instead of a timed interval.
            yield return updateTime.IsPositive() ? new WaitForSeconds(updateTime) : null;
        }
    }

    private void OnDisable()
    {
        StopCoroutine("HandleRotation");
    }

}
