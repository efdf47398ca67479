/*
 * Serializable street map settings: a map size defaulting to 50 by 14, labelled "Street Map".
 */
using System;
using UnityEngine;

[Serializable]
public class StreetMapTemplate : RENVEVIAClass
{
	[HideInInspector][SerializeField] protected int[] mapSize = new int[] { 50, 14 };

	public override string Label
	{
		get
		{
			return "Street Map";
		}
	}
}
