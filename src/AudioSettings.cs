using System;
using UnityEngine;

/// <summary>
/// Audio settings of the build profile.
/// </summary>
[Serializable]
public class AudioSettings : RENVEVIAClass
{
	#region Fields
	[SerializeField, Tooltip("Time (in s) it takes to fade audio in or out")]
	private float fadeTime = 1f;
	#endregion

	#region Properties
	/// <summary>
	/// Gets the time (in s) it takes to fade audio in or out.
	/// </summary>
	public float FadeTime { get { return fadeTime; } }
	#endregion
}
