/*
 * Template asset with a hidden serialized id and a grid size that defaults to 5 by 5; only the
 * size has a public getter.
 */
using UnityEngine;

public class Template : RENVEVIAScriptableObject
{
    [SerializeField]
    [HideInInspector]
    protected string id = string.Empty;

    [HideInInspector]
    [SerializeField]
    protected int[] gridSize = new int[] { 5, 5 };

    #region Properties
    public int[] GridSize
    {
        get { return gridSize; }
    }
    #endregion
}
