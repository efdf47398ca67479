using System;
using UnityEngine;

/// <summary>
/// Build settings of the build profile: the version of the build.
/// </summary>
[Serializable]
public class BuildSettings : RENVEVIAClass
{
	#region Fields
	[SerializeField, Tooltip("Version number of the build")]
	private string versionNumber = "1.0.0";
	#endregion

	#region Properties
	/// <summary>
	/// Gets the version number of the build.
	/// </summary>
	public string VersionNumber { get { return versionNumber; } }
	#endregion
}
