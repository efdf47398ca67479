/*
 * Serializable stack tier saying how a pack count is drawn as stacked boxes: the minimum count it
 * applies to, how many boxes, the shadow and the offsets. The whole-stack offset and scale apply
 * only when there is more than one box; a single box gets a zero offset and unit scale.
 */
using System;
using UnityEngine;

[Serializable]
public class BoosterPackStacks : RENVEVIAClass
{
    #region Serialized Variables
    [SerializeField, HideInInspector] private int numberOfStacks = 1;
    [SerializeField, HideInInspector] private int minBoosterPacks = 1;
    [SerializeField, HideInInspector] private GameObject shadowObject;
    [SerializeField, HideInInspector] private float stackScale = 1.0f;
    [SerializeField, HideInInspector] private Vector3 positionOffsetStack = new Vector3();
    /// <summary>
    /// Offset per copy: copy n sits at n times this vector.
    /// </summary>
    [SerializeField, HideInInspector] private Vector3 positionOffsetPerStack = new Vector3(10.5f, -14, 50);
    #endregion

    #region Properties
    public int NumberOfStacks { get { return numberOfStacks; } }
    public int MinBoosterPacks { get { return minBoosterPacks; } }
    public GameObject ShadowObject { get { return shadowObject; } }
    public float StackScale { get { return stackScale; } }
    public Vector3 PositionOffsetStack { get { return numberOfStacks > 1 ? positionOffsetStack : Vector3.zero; } }
    public Vector3 PositionOffsetPerStack { get { return positionOffsetPerStack; } }
    public Vector3 Scale { get { return Vector3.one * (numberOfStacks > 1 ? stackScale : 1.0f); } }
    #endregion
}
