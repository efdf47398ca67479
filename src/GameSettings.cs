using System;
using UnityEngine;

/// <summary>
/// Game settings of the build profile: default options, addresses and ad purchases.
/// </summary>
[Serializable]
public class GameSettings : RENVEVIAClass
{
	#region Fields
	[SerializeField, Tooltip("Options active on a new game")]
	private Options activeOptions = Options.Music | Options.Sound;
	[SerializeField, Tooltip("Address of the server scripts")]
	private string phpUrl = string.Empty;
	[SerializeField, Tooltip("Are purchases with ads enabled")]
	private bool adPurchases = true;
	[SerializeField, Tooltip("Store address of Castaway Paradise")]
	private string castawayParadiseAppStoreUrl = string.Empty;
	#endregion

	#region Properties
	/// <summary>
	/// Gets or sets the options active on a new game.
	/// </summary>
	public Options ActiveOptions { get { return activeOptions; } set { activeOptions = value; } }
	/// <summary>
	/// Gets the address of the server scripts.
	/// </summary>
	public string PHPUrl { get { return phpUrl; } }
	/// <summary>
	/// Gets a value indicating whether purchases with ads are enabled.
	/// </summary>
	public bool AdPurchases { get { return adPurchases; } }
	/// <summary>
	/// Gets the store address of Castaway Paradise.
	/// </summary>
	public string CastawayParadiseAppStoreUrl { get { return castawayParadiseAppStoreUrl; } }
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// Options the player can toggle.
	/// </summary>
	[Flags]
	public enum Options
	{
		Music = 1,
		Sound = 2
	}
	#endregion
}
