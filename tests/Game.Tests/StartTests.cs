/*
 * Drives the game as a separate run through Host, feeding it tap, wait, click and show steps and
 * checking the text it prints. Runs that share one save folder check in the later run what the
 * earlier run stored. Output with several show steps is split on "> show", so element zero holds
 * the text before the first show and each later view has its own element.
 */
using System.IO;
using Xunit;

/// <summary>
/// The game starts from the host and shows the world map with the sidebar, the currencies and the main theme; its save, settings and messages.
/// </summary>
public class StartTests {

	#region Methods
	[Fact]
	public void StartShowsWorldMapWithSidebar() {
		string shown = Host.Run(Host.NewSaveFolder(), "show");
		Assert.DoesNotContain("Exception:", shown);
		Assert.Contains("Game state: WorldMapView", shown);
		Assert.Contains("WorldMapView (GameView)", shown);
		Assert.Contains("SidebarMenu (Menu)", shown);
		Assert.Contains("GemsLabel: \"250\"", shown);
		Assert.Contains("PearlsLabel: \"10\"", shown);
		Assert.Contains("Sounds playing: MainTheme", shown);
	}

	[Fact]
	public void ANewSaveStartsWithTheProfileAmountsAndARestartKeepsTheChanges() {
		// BuildWith makes a build of its own with the profile's start amount raised from 250 to
		// 500, and RunIn runs that build, so Run in the other tests still starts with 250.
		string rich = Host.BuildWith("Data/BuildProfiles/ActiveProfile/BuildProfile.json", "\"startAmount\": 250", "\"startAmount\": 500");
		string save = Host.NewSaveFolder();
		Assert.Contains("GemsLabel: \"500\"", Host.RunIn(rich, save, "show", "tap 866 395", "wait 0.5", "tap 640 160", "wait 1"));
		Assert.True(File.Exists(Path.Combine(save, "PlayerData.json")));
		string restarted = Host.RunIn(rich, save, "show");
		// Only the first step shows, so the 500 above is read before the taps buy the Palm Forest
		// for 150; after the restart 500 − 150 = 350 proves both were saved, and the forest's
		// price of 150 is gone.
		Assert.Contains("GemsLabel: \"350\"", restarted);
		Assert.DoesNotContain("AmountLabel: \"150\"", restarted);
	}

	[Fact]
	public void SettingsMuteTheAudioSwitchTheLanguageAndOpenALink() {
		string save = Host.NewSaveFolder();
		// The first show follows the taps at 510 519 and 510 437 and one language tap at 510 301;
		// a second tap there switches back before 970 383 opens the link.
		string shown = Host.Run(save, "tap 85 351", "wait 1", "tap 510 519", "wait 0.5", "tap 510 437", "wait 0.5", "tap 510 301", "wait 0.5", "show", "tap 510 301", "wait 0.5", "tap 970 383", "wait 0.5", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("Audio_Content/Buttons/Music_Button/ButtonLabel: \"Muziek\"", views[1]);
		Assert.Contains("StoreTabButton/Inactive/ButtonLabel: \"Winkel\"", views[1]);
		Assert.Contains("English_Button/ButtonLabel: \"Nederlands\"", views[1]);
		Assert.Contains("Sounds playing: none", views[1]);
		Assert.Contains("SettingsTab/TitleLabel: \"Settings\"", views[2]);
		Assert.Contains("OpenURL: https://www.renvevia.com", shown);
		Assert.Contains("Sounds playing: none", Host.Run(save, "wait 1", "show"));
	}

	[Fact]
	public void NotEnoughPearlsInDutchLeadsToTheStoreAndATapSkipsTheQueuedNotifications() {
		// Three pearl purchases at 905 190 take 5 each from the 10 start pearls, so the third
		// finds none and the not-enough dialog shows beside the notification of an earlier pack.
		string[] views = Host.Run(Host.NewSaveFolder(), "tap 85 351", "wait 1", "tap 510 301", "wait 0.5", "tap 85 451", "wait 1", "tap 905 190", "wait 0.5", "tap 905 190", "wait 0.5", "tap 905 190", "wait 0.5", "show",
			"click ConfirmButton", "wait 0.5", "tap 640 680", "wait 0.2", "tap 640 680", "wait 0.5", "show").Split("> show");
		Assert.Contains("TitleLabel: \"Niet genoeg parels\"", views[1]);
		Assert.Contains("ConfirmButton/ButtonLabel: \"Naar de winkel\"", views[1]);
		Assert.Contains("MessageLabel: \"1x Standard toegevoegd aan je inventaris!\"", views[1]);
		Assert.Contains("StoreCurrencyTabButton/Active", views[2]);
		Assert.Contains("PearlsLabel: \"0\"", views[2]);
		Assert.DoesNotContain("NotificationMessageBar", views[2]);
	}
	#endregion
}
