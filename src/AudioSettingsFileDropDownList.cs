/*
 * A serializable list of audio entries whose base receives false, as AdPurchaseDropDownList's
 * does.
 */
using RENVEVIA.UI;

[System.Serializable]
public class AudioSettingsFileDropDownList : RENVEVIASelectionDropDownList<AudioSettingsFile>
{
	public AudioSettingsFileDropDownList() : base(false) { }
}
