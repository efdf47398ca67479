/*
 * Reaches the store from the start through the sidebar tap at 85 451, buys booster packs and
 * pearls with each currency and opens a pack, checking views split on "> show". Money purchases
 * are expected to fail with a message, while ad purchases succeed and are logged. The last test
 * also starts the game inside the test process to raise a social reward directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The store's booster packs, unopened packs and pearls, and the social button, as a player reaches them from the start.
/// </summary>
public class StoreTests {

	#region Methods
	[Fact]
	public void BoosterPacksAreBoughtWithGemsPearlsAndAdsAndMoneyIsRefused() {
		string shown = Host.Run(Host.NewSaveFolder(), "tap 85 451", "wait 1", "tap 905 260", "wait 1.7", "show", "tap 1115 260", "wait 0.5", "tap 905 190", "wait 0.5", "show",
			"tap 1115 190", "wait 2", "tap 1115 190", "wait 2", "tap 1115 190", "wait 1", "show");
		string[] views = shown.Split("> show");
		// The first tap asks for money and fails, leaving no unopened pack. The gems tap then
		// takes 100 of 250 and the pearls tap 5 of 10, giving two packs.
		Assert.Contains("MessageLabel: \"The purchase failed.\"", views[1]);
		Assert.DoesNotContain("UnopenedAmount", views[1]);
		Assert.Contains("GemsLabel: \"150\"", views[2]);
		Assert.Contains("PearlsLabel: \"5\"", views[2]);
		Assert.Contains("UnopenedAmount/AmountLabel: \"2\"", views[2]);
		Assert.Contains("GameAnalytics: design adPurchase:adWatched:BOOSTERPACK_STANDARD 3", shown);
		// The three ad taps at 1115 190 raise the unopened count from 2 to 3 only, and the logged
		// ad event carries 3.
		Assert.Contains("UnopenedAmount/AmountLabel: \"3\"", views[3]);
	}

	[Fact]
	public void AnOpenedPackRevealsItsCardsOneByOneAndSavesTheItems() {
		string save = Host.NewSaveFolder();
		string[] views = Host.Run(save, "tap 85 451", "wait 1", "tap 1115 260", "wait 1", "tap 1090 616", "wait 1", "tap 360 450", "wait 2", "show", "tap 640 70", "wait 1", "show",
			"tap 640 70", "wait 1", "tap 640 70", "wait 1", "tap 640 70", "wait 1", "show").Split("> show");
		Assert.Contains("TitleLabel: \"Open the Standard Pack\"", views[1]);
		// Before the first tap at 640 70 no card is revealed; that tap reveals only the first
		// badge, and three more taps close the popup.
		Assert.DoesNotContain("IsRevealed", views[1]);
		Assert.Contains("BoosterPackItemObjectBadge_000/IsRevealed/Title/TitleLabel", views[2]);
		Assert.DoesNotContain("BoosterPackItemObjectBadge_001/IsRevealed", views[2]);
		Assert.DoesNotContain("BoosterPackPopup", views[3]);
		Assert.Contains("\"current_amount\"", File.ReadAllText(Path.Combine(save, "PlayerData.json")));
	}

	[Fact]
	public void PearlsForMoneyAreRefusedAndForAnAdAdded() {
		string shown = Host.Run(Host.NewSaveFolder(), "tap 85 451", "wait 1", "tap 830 635", "wait 1", "tap 760 120", "wait 1.7", "show", "tap 760 400", "wait 0.5", "tap 760 120", "wait 1", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("MessageLabel: \"The purchase failed.\"", views[1]);
		Assert.Contains("PearlsLabel: \"10\"", views[1]);
		// The failed money purchase leaves the pearls at 10, and the ad tap then adds 5.
		Assert.Contains("PearlsLabel: \"15\"", views[2]);
		Assert.Contains("GameAnalytics: resource Source:Pearls:5:purchasePearls:PEARLS_AD", shown);
	}

	/// <summary>
	/// The social button of a build whose sidebar has it; the reward is claimed in the social overlay, here by the stand-in's caller, in this process.
	/// </summary>
	[Fact]
	public void SocialButtonOpensUnitySocialAndAClaimedRewardAddsPearls() {
		string social = Host.BuildWith("Data/BuildProfiles/ActiveProfile/BuildProfile.json", "WorldMapTab\"", "WorldMapTab, SocialTab\"");
		Assert.Contains("UnitySocial: entry point clicked", Host.RunIn(social, Host.NewSaveFolder(), "wait 1", "tap 85 151"));
		// Set before Program.Start so this run begins with a new folder as its persistent data
		// path.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Host.NewSaveFolder());
		CastawayHomeSettings settings = BuildProfile.Instance.CastawayHomeSettings;
		// Reflection sets the private sidebarTabs field to its current value OR SocialTab, so the
		// tabs already there stay.
		typeof(CastawayHomeSettings).GetField("sidebarTabs", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, settings.SidebarTabs | SidebarMenu.SidebarTabs.SocialTab);
		Program.Start();
		UnitySocial.RaiseRewardClaimed(new Dictionary<string, object> { { "SOCIAL_REWARD_PEARLS", 5 } });
		// The 5 pearl reward is raised directly, and half a second of engine time lets the game
		// add it to the 10 start pearls, giving 15.
		EngineLoop.Run(0.5f);
		string shown = Program.Show();
		Assert.Contains("PearlsLabel: \"15\"", shown);
		Assert.Contains("MessageLabel: \"5 pearls received from your friends!\"", shown);
	}
	#endregion
}
