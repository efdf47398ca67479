/*
 * Opens the app store link from the game settings when the play button is pressed.
 */
using UnityEngine;


public class CastawayParadisePopup : Popup
{
	public void HandlePlayButton()
	{
		Application.OpenURL(BuildProfile.Instance.GameSettings.CastawayParadiseAppStoreUrl);
	}
}
