/*
 * Plays the host through quests, ratings, rewards, boosts, level select, the tutorial and theme
 * events, and checks the printed views. Some tests change the host's data with Host.BuildWith.
 * Others seed inventory by editing the save file that an earlier run wrote (SaveWithItems, also
 * used by InteriorTests). Rerunning on the same save folder checks what persists.
 */
using System.IO;
using Xunit;

/// <summary>
/// The quests, ratings and rewards of a house, as a player reaches them from the start.
/// </summary>
public class ProgressionTests {

	#region Fields
	/// <summary>
	/// Path relative to the copied Resources folder, as Host.BuildWith joins it.
	/// </summary>
	private const string Profile = "Data/BuildProfiles/ActiveProfile/BuildProfile.json";

	private const string ThemeEvents = "Prefabs/Managers/ThemeEventManager.json";

	/// <summary>
	/// Matched exactly by string.Replace, tabs and newline included. If the data file's text
	/// differs, Replace changes nothing and the build silently keeps its original dates.
	/// </summary>
	private const string ChristmasDates = "\"month\": \"December\", \"day\": 1, \"repeatAnnually\": true},\n\t\t\t\t\t\t\t\"endDate\": {\"dateType\": \"SpecificDay\", \"month\": \"January\", \"day\": 6,";

	/// <summary>
	/// Starts with the collect popup because it runs on saves made by SaveWithItems, which have
	/// already played the first-run steps.
	/// </summary>
	private const string VisitBeachHouse = "click CollectRatingCurrencyPopup/PopupContent/CollectButton\nclick ConfirmButton\ntapobject START/PLOT_1\nwait 1\ntap 860 190\nwait 3\ntap 770 230\nwait 0.5";
	#endregion

	#region Methods
	/// <summary>
	/// A save with the Beach House bought and the items in the inventory, as booster packs give them.
	/// </summary>
	internal static string SaveWithItems(string items) {
		string save = Host.NewSaveFolder();
		Host.Run(save, "click ConfirmButton", "wait 0.5", "tap 320 336", "wait 0.5", "tap 640 160", "wait 1");
		string playerData = Path.Combine(save, "PlayerData.json");
		// Inserts "ItemObjects": {items}, in front of the "current_options" key by plain text
		// replacement. items must therefore be comma-separated JSON members. For example,
		// "CHAIR_DECK": {"current_amount": 2} becomes "ItemObjects": {"CHAIR_DECK":
		// {"current_amount": 2}}, "current_options". Every occurrence of the key would get the
		// insertion.
		File.WriteAllText(playerData, File.ReadAllText(playerData).Replace("\"current_options\"", "\"ItemObjects\": {" + items + "}, \"current_options\""));
		return save;
	}

	[Fact]
	public void PlacedItemsCompleteTheMainObjectivesAndTheRewardsAreClaimed() {
		string shown = Host.Run(SaveWithItems("\"CHAIR_DECK\": {\"current_amount\": 2}"), VisitBeachHouse, "tap 85 551", "wait 1", "tap 1056 560", "wait 1", "tap 608 560", "wait 1", "tap 280 40", "wait 2",
			"tap 700 215", "wait 1", "show", "tap 85 551", "wait 1", "tap 608 560", "wait 1", "tap 280 40", "wait 2", "tap 220 60", "wait 1", "tap 840 610", "wait 1", "show", "tap 370 210", "wait 1", "tap 640 210", "wait 1", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("Item CHAIR_DECK on tile 2 1", views[1]);
		Assert.Contains("MainQuestReward/ClaimableContent/ClaimButton", views[2]);
		Assert.Contains("OptionalQuestReward/InactiveContent", views[2]);
		Assert.Contains("GemsLabel: \"250\"", views[3]);
		Assert.Contains("PearlsLabel: \"15\"", views[3]);
	}

	[Fact]
	public void LikedAndDislikedItemsChangeTheRating() {
		string shown = Host.Run(SaveWithItems("\"CHAIR_DECK\": {\"current_amount\": 1}, \"PLANT_PALM\": {\"current_amount\": 1}"), VisitBeachHouse, "show", "tap 85 551", "wait 1", "tap 1056 560", "wait 1",
			"tap 608 560", "wait 1", "tap 280 40", "wait 2", "tap 700 215", "wait 1", "show", "wait 10", "tap 85 551", "wait 1", "tap 340 680", "wait 1", "tap 832 560", "wait 1", "tap 608 560", "wait 1", "tap 280 40", "wait 2", "show");
		string[] views = shown.Split("> show");
		// Placing the liked item raises the rating from 588 to 850. After the disliked item, the
		// label reads "1K", an abbreviated form.
		Assert.Contains("RatingLabel: \"588\"", views[1]);
		Assert.Contains("RatingLabel: \"850\"", views[2]);
		Assert.Contains("MessageLabel: \"New like discovered: Blue items\"", views[2]);
		Assert.Contains("RatingLabel: \"1K\"", views[3]);
		Assert.Contains("MessageLabel: \"New dislike discovered: Tropical items\"", views[3]);
	}

	[Fact]
	public void BoostCollectsWhileActiveAndItsCooldownIsKeptOverARestart() {
		string save = Host.NewSaveFolder();
		string shown = Host.Run(save, "click ConfirmButton", "wait 0.5", "tap 320 336", "wait 0.5", "tap 640 160", "wait 1", "tap 1200 80", "wait 1", "show", "tap 640 180", "wait 3", "tap 316 362", "wait 3", "tap 316 362", "wait 1", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("RatingCurrencyBoostPopup (Popup)", views[1]);
		// Only the "4:5" prefix is checked, since the seconds left depend on how long the run
		// took.
		Assert.Contains("RatingCurrencyBoostObject/IsActivated/TimeLabel: \"4:5", views[2]);
		Assert.Contains("GameAnalytics: resource Source:Gems:1:earnedGemsDuringBoost:BEACH_HOUSE", shown);
		// A new process on the same save folder, so the cooldown and the missing IsAvailable state
		// must come from the save.
		string restarted = Host.Run(save, "show");
		Assert.Contains("RatingCurrencyBoostObject/OnCooldown/TimeLabel: \"59:", restarted);
		Assert.DoesNotContain("RatingCurrencyBoostObject/IsAvailable", restarted);
	}

	[Fact]
	public void LevelSelectVisitsAnyLevelInTheAllLevelsModeAndCountsTheDayInTheDailyMode() {
		// Changes the world map mode value and puts LevelSelectTab first in sidebarTabs. The old
		// text spans a newline and two tabs and must match the profile file exactly.
		string allLevels = Host.BuildWith(Profile, "\"worldMapMode\": \"WorldMapRegionsMode\",\n\t\t\"sidebarTabs\": \"", "\"worldMapMode\": \"AllLevelsMode\",\n\t\t\"sidebarTabs\": \"LevelSelectTab, ");
		string save = Host.NewSaveFolder();
		string shown = Host.RunIn(allLevels, save, "click ConfirmButton", "wait 1", "tap 85 551", "wait 1", "tap 552 570", "wait 1", "show", "tap 1020 60", "wait 3", "show", "tap 575 216", "wait 1", "tap 442 216", "wait 1");
		string[] views = shown.Split("> show");
		Assert.Contains("LevelInfo/TitleBar/TitleLabel: \"Cottage\"", views[1]);
		Assert.Contains("Game state: InteriorView", views[2]);
		Assert.Contains("Item LAMP_CANDLE on tile 3 0, PlacableTileObject", views[2]);
		// Visiting the same level again on the same save must not show CHAIR_WOODEN.
		Assert.DoesNotContain("Item CHAIR_WOODEN", Host.RunIn(allLevels, save, "tap 85 551", "wait 1", "tap 552 570", "wait 1", "tap 1020 60", "wait 3", "show"));
		string daily = Host.BuildWith(Profile, "\"worldMapMode\": \"WorldMapRegionsMode\",\n\t\t\"sidebarTabs\": \"", "\"worldMapMode\": \"DailyLevelsMode\",\n\t\t\"sidebarTabs\": \"LevelSelectTab, ");
		string today = Host.RunIn(daily, Host.NewSaveFolder(), "click ConfirmButton", "wait 1", "tap 85 551", "wait 1", "show");
		// DayOfWeek prints its English name. The expected label depends on the day the test runs.
		Assert.Contains("CalendarInfo/TitleLabel: \"" + System.DateTime.Now.DayOfWeek + "\"", today);
		Assert.Contains("RewardInfo/TitleLabel: \"0/", today);
		Assert.Contains("LevelSelectTabs/Table/003_LevelSelectTabButton", today);
	}

	[Fact]
	public void TutorialArrowsLeadToTheFirstHouseThenTheTipsFollow() {
		string save = Host.NewSaveFolder();
		string shown = Host.Run(save, "show", "tap 320 336", "wait 0.5", "show", "tap 640 160", "wait 1", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("TutorialArrowFloater: tutorial arrow", views[1]);
		Assert.DoesNotContain("TextMessage", views[1]);
		Assert.DoesNotContain("WorldMapFloaterModeButton", views[1]);
		Assert.Contains("PopupContent/BuyButton/TutorialArrow: tutorial arrow", views[2]);
		Assert.DoesNotContain("tutorial arrow", views[3]);
		Assert.Contains("WorldMapFloaterModeButton", views[3]);
		string restarted = Host.Run(save, "show");
		Assert.DoesNotContain("tutorial arrow", restarted);
		Assert.Contains("MessageLabel: \"This is your island.", restarted);
	}

	[Fact]
	public void TheActiveThemeEventBringsItsBoosterPackQuestAndRatingBonus() {
		string[] visitCottageAndStore = { "tap 866 395", "wait 0.5", "tap 640 160", "wait 1", "tap 793 336", "wait 0.5", "tap 640 160", "wait 1", "tapobject FOREST/PLOT_1", "wait 1", "tap 860 190", "wait 3", "click ConfirmButton", "show", "tap 85 451", "wait 1", "show" };
		// EventDates(0, 0) makes the event start and end today, so it is active. The "after" build
		// below ends it two days ago, and the expected rating drops from 1.7K to 1.5K.
		string christmas = Host.BuildWith(ThemeEvents, ChristmasDates, EventDates(0, 0));
		string[] during = Host.RunIn(christmas, Host.NewSaveFolder(), visitCottageAndStore).Split("> show");
		string[] after = Host.RunIn(Host.BuildWith(ThemeEvents, ChristmasDates, EventDates(-3, -2)), Host.NewSaveFolder(), visitCottageAndStore).Split("> show");
		Assert.Contains("RatingLabel: \"1.7K\"", during[1]);
		Assert.Contains("RatingLabel: \"1.5K\"", after[1]);
		Assert.Contains("BoosterPackObject_01/Content/TitleLabel: \"Christmas\"", during[2]);
		Assert.Contains("BoosterPackObject_01/Content/TitleLabel: \"Nautical\"", after[2]);
		string secondPack = Host.RunIn(christmas, SaveWithItems("\"LAMP_CANDLE\": {\"current_amount\": 1}"), "click CollectRatingCurrencyPopup/PopupContent/CollectButton", "click ConfirmButton", "tap 85 451", "wait 1", "click ConfirmButton", "tap 610 320", "wait 0.5", "tap 1115 260", "wait 1", "tap 1090 616", "wait 1", "tap 360 450", "wait 2", "tap 640 70", "wait 1", "show");
		Assert.Contains("IsRevealed/Title/TitleLabel: \"Christmas Candle\"", secondPack);
		// Six strings are two triples, each applied to its own file in order, giving a daily-mode
		// build with the event active.
		string daily = Host.BuildWith(ThemeEvents, ChristmasDates, EventDates(0, 0), Profile, "\"worldMapMode\": \"WorldMapRegionsMode\",\n\t\t\"sidebarTabs\": \"", "\"worldMapMode\": \"DailyLevelsMode\",\n\t\t\"sidebarTabs\": \"LevelSelectTab, ");
		Assert.Contains("LevelInfo/TitleBar/TitleLabel: \"Christmas Cabin\"", Host.RunIn(daily, Host.NewSaveFolder(), "wait 1", "tap 85 551", "wait 1", "tap 680 570", "wait 1", "show"));
	}

	/// <summary>
	/// The Christmas event's dates moved to these days from today.
	/// </summary>
	private static string EventDates(int startDays, int endDays) {
		System.DateTime start = System.DateTime.Now.AddDays(startDays), end = System.DateTime.Now.AddDays(endDays);
		// The invariant culture keeps the month names in English as the data file spells them.
		// "%d" is the day of month without a leading zero; a lone "d" would be the short date
		// pattern. For example, a start on day 7 gives "day": 7, in place of the original start
		// day. The end day is replaced in the second call.
		return ChristmasDates.Replace("\"December\", \"day\": 1,", string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0:MMMM}\", \"day\": {0:%d},", start)).Replace("\"January\", \"day\": 6,", string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0:MMMM}\", \"day\": {0:%d},", end));
	}
	#endregion
}
