/*
 * Serializes a version number plus start and end dates, and exposes no members to read them.
 */
using RENVEVIA;
using UnityEngine;

public class AssetBundleObject : RENVEVIAScriptableObject
{
	[SerializeField]
	private double version;
	[SerializeField]
	private RENVEVIADate startDate = new RENVEVIADate(), endDate = new RENVEVIADate();
}
