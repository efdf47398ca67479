/*
 * Serializable plot template for structures, with no members beyond PlotTemplate.
 */
using System;
using UnityEngine;

[Serializable]
public class StructurePlotTemplate : PlotTemplate
{
}
