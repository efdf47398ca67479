/*
 * Plays the world map from a fresh save and checks the camera, the floaters, region and house
 * purchases, offline earnings and popups in views split on "> show". The tap points are where show
 * places the floaters under the starting camera, so a changed start view moves them. BuyBeachHouse
 * is the setup for tests that need a built house.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The world map as a player uses it from the start, tapping the floaters where show places them.
/// </summary>
public class WorldMapTests {

	#region Fields
	/// <summary>
	/// Two steps joined by a newline, passed as a single argument ahead of a test's own steps.
	/// </summary>
	private const string Start = "click ConfirmButton\nwait 0.5";

	/// <summary>
	/// Opens the Beach House plot popup at 320 336 and buys it at 640 160, leaving 200 of the 250
	/// gems.
	/// </summary>
	private const string BuyBeachHouse = "tap 320 336\nwait 0.5\ntap 640 160\nwait 1";
	#endregion

	#region Methods
	[Fact]
	public void ScrollPinchAndDragMoveTheCameraWithinBoundsAndTheFloatersFollow() {
		string shown = Host.Run(Host.NewSaveFolder(), Start, "scroll 2", "wait 1", "show", "pinch 400", "wait 1", "show", "drag 640 360 100 300", "wait 1", "show");
		string[] views = shown.Split("> show");
		// The camera goes from 10 13 1.57 with pitch 55.8 to 10 18 0 with pitch 60, then the drag
		// changes only the first and last values; the forest floater follows from 902 395 to 694
		// 330.
		Assert.Contains("Camera WorldMapCamera at 10 13 1.57, pitch 55.8, field of view 40", views[1]);
		Assert.Contains("Camera WorldMapCamera at 10 18 0, pitch 60, field of view 40", views[2]);
		Assert.Contains("Camera WorldMapCamera at 14 18 1.41, pitch 60, field of view 40", views[3]);
		Assert.Contains("[PurchaseFloaterObject/Content/Purchasable] at 902 395", views[2]);
		Assert.Contains("[PurchaseFloaterObject/Content/Purchasable] at 694 330", views[3]);
	}

	[Fact]
	public void BuyingTheForestSpendsGemsAndMakesTheHillsBuyable() {
		string save = Host.NewSaveFolder();
		string shown = Host.Run(save, Start, "tap 866 395", "wait 0.5", "show", "tap 640 160", "wait 1", "tap 630 657", "wait 0.5", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("TitleLabel: \"Palm Forest\"", views[1]);
		Assert.Contains("BuyButton/Currency/AmountLabel: \"150\"", views[1]);
		// The forest takes 150 of the 250 gems, leaving 100, below the 225 the hills ask, so they
		// show as NotPurchasable.
		Assert.Contains("GemsLabel: \"100\"", views[2]);
		Assert.Contains("NotPurchasable/AmountLabel: \"225\"", views[2]);
		Assert.DoesNotContain("BuyRegionPopup", views[2]);
		Assert.DoesNotContain("Not enough gems", views[2]);
		// A run on the same save with only show checks that the spend and the hills price were
		// stored.
		string restarted = Host.Run(save, "show");
		Assert.Contains("GemsLabel: \"100\"", restarted);
		Assert.Contains("NotPurchasable/AmountLabel: \"225\"", restarted);
		Assert.DoesNotContain("AmountLabel: \"150\"", restarted);
	}

	[Fact]
	public void BuyingAPlotBuildsTheHouseWithItsCollectFloater() {
		string shown = Host.Run(Host.NewSaveFolder(), Start, "tap 320 336", "wait 0.5", "show", "tap 640 160", "wait 1", "show", "tapobject START/PLOT_1", "wait 1", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("BuyHousePopup (Popup)", views[1]);
		Assert.Contains("TitleLabel: \"Beach House\"", views[1]);
		Assert.Contains("GemsLabel: \"200\"", views[2]);
		Assert.Contains("[CollectCurrencyFloaterObject/Content] at 336 362", views[2]);
		Assert.Contains("InteriorLevelPopup (Popup)", views[3]);
	}

	[Fact]
	public void OfflineEarningsAreCollectedOnStartAndDoubledWithAnAd() {
		string save = Host.NewSaveFolder();
		Host.Run(save, Start, BuyBeachHouse);
		string worldMapData = Path.Combine(save, "WorldMapData.json");
		// Every last_update value in the saved world map is moved five hours back, written with
		// DateTime's default formatting for the current culture, so the next run finds five hours
		// offline.
		File.WriteAllText(worldMapData, Regex.Replace(File.ReadAllText(worldMapData), "\"last_update\": \"[^\"]*\"", "\"last_update\": \"" + DateTime.Now.AddHours(-5) + "\""));
		string shown = Host.Run(save, Start, "wait 1", "show", "tap 490 190", "wait 1", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("TitleLabel: \"Welcome back!\"", views[1]);
		Assert.Contains("GemsAmount/AmountLabel: \"1.7K\"", views[1]);
		// The 200 gems left after the house plus 1764 earned make 1964, shown as 1.9K; the ad tap
		// at 490 190 adds 1764 again, 3728, shown as 3.7K.
		Assert.Contains("GemsLabel: \"1.9K\"", views[1]);
		Assert.Contains("GameAnalytics: resource Source:Gems:1764:earnedGemsFromRating:BEACH_HOUSE", shown);
		Assert.Contains("GameAnalytics: resource Source:Gems:1764:earnedGemsFromRating:startOfGame", shown);
		Assert.Contains("GemsLabel: \"3.7K\"", views[2]);
	}

	[Fact]
	public void FloaterModeSwitchesToTheRatingsOfHouseAndRegion() {
		string shown = Host.Run(Host.NewSaveFolder(), Start, BuyBeachHouse, "tap 80 80", "wait 0.5", "show", "tap 80 80", "wait 0.5", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("RatingsView/RatingsViewLabel: \"Ratings\"", views[1]);
		// 588 appears twice, for the house and the region, while collect floaters are hidden; a
		// second tap at 80 80 brings them back.
		Assert.Equal(2, Regex.Matches(views[1], "RatingStatistics/AmountLabel: \"588\"").Count);
		Assert.DoesNotContain("CollectCurrencyFloaterObject", views[1]);
		Assert.DoesNotContain("RatingsFloaterObject", views[2]);
		Assert.Contains("CollectCurrencyFloaterObject", views[2]);
	}

	[Fact]
	public void CrossPromotionPopupOpensTheStoreAddress() {
		string shown = Host.Run(Host.NewSaveFolder(), Start, BuyBeachHouse, "tap 1200 640", "wait 0.5", "show", "tap 640 180");
		Assert.Contains("CastawayParadisePopup (Popup)", shown);
		Assert.Contains("OpenURL: https://itunes.apple.com/app/castaway-paradise/id1044447185", shown);
	}
	#endregion
}
