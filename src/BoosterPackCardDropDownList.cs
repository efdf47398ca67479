/*
 * Serializable drop-down list of BoosterPackCard entries, built with base flag false.
 */
using System;
using UnityEngine;

[Serializable]
public class BoosterPackCardDropDownList : RENVEVIASelectionDropDownList<BoosterPackCard>
{
    public BoosterPackCardDropDownList() : base(false) { }
}
