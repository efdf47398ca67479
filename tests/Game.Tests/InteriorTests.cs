/*
 * Plays the host as a player through Host.Run, each run with a fresh or reused save folder, and
 * checks the printed scene. Output is split on "> show", so views[0] holds what was printed before
 * the first show and views[n] holds the nth show onward. Multi-line constants expand into several
 * commands, because Host.Run joins commands with newlines.
 */
using Xunit;

/// <summary>
/// A bought house's interior and the items in it, as a player reaches them from the start.
/// </summary>
public class InteriorTests {

	#region Fields
	/// <summary>
	/// Used when a save already exists: the host then opens on the collect popup rather than the
	/// first-run steps.
	/// </summary>
	private const string CloseEarningsPopup = "click CollectRatingCurrencyPopup/PopupContent/CollectButton\nclick ConfirmButton";

	/// <summary>
	/// First-run script from a new save folder to inside the first house. The screen coordinates
	/// only hold for the host's fixed 1280 by 720 screen.
	/// </summary>
	private const string VisitBeachHouse = "click ConfirmButton\nwait 0.5\ntap 320 336\nwait 0.5\ntap 640 160\nwait 1\ntapobject START/PLOT_1\nwait 1\ntap 860 190\nwait 3\ntap 770 230\nwait 0.5";
	#endregion

	#region Methods
	[Fact]
	public void VisitBuildsTheInteriorAndTheWorldMapTabLeavesIt() {
		string shown = Host.Run(Host.NewSaveFolder(), VisitBeachHouse, "show", "tap 85 253", "wait 2", "show");
		// views[1] is the first show (inside the house) and views[2] the second (after the tap and
		// two seconds of waiting).
		string[] views = shown.Split("> show");
		Assert.Contains("Game state: InteriorView\nCamera InteriorCamera", views[1]);
		Assert.Contains("Item CHAIR_WOODEN on tile 3 0, TileObject, facing Down", views[1]);
		Assert.Contains("Item PLANT_FERN on tile 0 3, TileObject, facing Down", views[1]);
		Assert.Contains("Game state: WorldMapView\nCamera WorldMapCamera", views[2]);
		Assert.DoesNotContain("Item CHAIR_WOODEN", views[2]);
	}

	[Fact]
	public void InventoryShowsCategoriesThemesPagesAndFiltersByColour() {
		string shown = Host.Run(Host.NewSaveFolder(), VisitBeachHouse, "tap 85 551", "wait 1", "show", "tap 1056 336", "wait 1", "tap 384 560", "wait 1", "show", "tap 1150 140", "wait 1", "show",
			"tap 340 680", "wait 1", "tap 1056 560", "wait 1", "tap 1100 680", "wait 1", "tap 740 570", "wait 1", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("CategoriesView/Grid/ItemCategoryBadge_03/TitleLabel: \"Chairs\"", views[1]);
		Assert.Contains("ThemeObjectsView/Grid/ItemObjectBadge_00/TitleBar/TitleLabel: \"Wooden Chair\"", views[2]);
		Assert.Contains("ThemeObjectsView/Grid/ItemObjectBadge_03/TitleBar/TitleLabel: \"Fern\"", views[2]);
		Assert.Contains("ThemeObjectsView/Grid/ItemObjectBadge_00/TitleBar/TitleLabel: \"Plank Floor\"", views[3]);
		Assert.Contains("[Sidebar/SidebarTabs/002_InventoryTab/InventoryContent/PreviousPageButton]", views[3]);
		Assert.Contains("CategoryObjectsView/Grid/ItemObjectBadge_00/TitleBar/TitleLabel: \"Deck Chair\"", views[4]);
		Assert.DoesNotContain("Wooden Chair", views[4]);
	}

	[Fact]
	public void ItemPopupBuysSellsStepsAndPlaces() {
		string shown = Host.Run(Host.NewSaveFolder(), VisitBeachHouse, "tap 466 449", "wait 1", "tap 341 449", "wait 1", "tap 582 449", "wait 1", "tap 463 449", "wait 1",
			"tap 85 551", "wait 1", "tap 1056 336", "wait 1", "tap 384 560", "wait 1", "tap 384 560", "wait 1", "show", "tap 600 40", "wait 1", "show", "tap 920 40", "wait 1", "show",
			"tap 630 460", "wait 1", "show", "tap 280 40", "wait 1", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("ItemPopup/TitleBar/TitleLabel: \"Wooden Chair\"", views[1]);
		Assert.Contains("ItemPopup/InformationArea/Content/CategoryLabel: \"Chairs\"", views[1]);
		// Between the second and third shows the gems go from 190 to 198, a gain of 8 from the
		// popup step in between. The owned amount label goes from "2" to empty.
		Assert.Contains("GemsLabel: \"190\"", views[2]);
		Assert.Contains("ItemPopup/PreviewArea/AmountLabel: \"2\"", views[2]);
		Assert.Contains("GemsLabel: \"198\"", views[3]);
		Assert.Contains("ItemPopup/PreviewArea/AmountLabel: \"\"", views[3]);
		Assert.Contains("ItemPopup/TitleBar/TitleLabel: \"Wooden Table\"", views[4]);
		Assert.DoesNotContain("ItemPopupMessage", views[5]);
		Assert.Contains("Item TABLE_WOODEN on tile 2 1, TileObject, facing Up", views[5]);
	}

	[Fact]
	public void ItemsAreMovedRotatedLayeredStoredDraggedInRemovedAndTheLayoutKept() {
		string save = Host.NewSaveFolder();
		string shown = Host.Run(save, VisitBeachHouse, "tap 466 449", "wait 1", "tap 573 449", "wait 1", "tap 700 215", "wait 1", "tap 582 449", "wait 1", "tap 1060 320", "wait 1", "show",
			"tap 1060 200", "wait 1", "tap 760 40", "wait 1", "show", "tap 85 551", "wait 1", "tap 608 560", "wait 1", "drag 832 560 582 449", "wait 1", "show",
			"tap 700 215", "wait 1", "tap 582 449", "wait 1", "drag 579 339 720 250", "wait 1", "tap 700 215", "wait 1", "tap 845 79", "wait 1", "tap 722 79", "wait 1", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("Item CHAIR_WOODEN on tile 3 0, TileObject, facing Left", views[1]);
		Assert.Contains("LayerSelect/ItemObject/ItemObjectBadge/Title/TitleLabel: \"Christmas Candle\"", views[1]);
		Assert.DoesNotContain("Item LAMP_CANDLE", views[2]);
		Assert.Contains("Item LAMP_CANDLE on tile 3 1, PlacableTileObject", views[3]);
		Assert.Contains("Item TABLE_WOODEN on tile 2 2, TileObject", views[4]);
		Assert.Contains("Item LAMP_CANDLE on tile 3 1, TileObject", views[4]);
		Assert.DoesNotContain("Item PLANT_FERN", views[4]);
		// A second Host.Run on the same save folder is a new process reading the layout the first
		// run saved. It starts with CloseEarningsPopup instead of the first-run steps, because the
		// save already exists.
		string restarted = Host.Run(save, CloseEarningsPopup, "tapobject START/PLOT_1", "wait 1", "tap 860 190", "wait 3", "show");
		Assert.Contains("Item CHAIR_WOODEN on tile 3 0, TileObject, facing Left", restarted);
		Assert.Contains("Item TABLE_WOODEN on tile 2 2, TileObject", restarted);
		Assert.DoesNotContain("Item PLANT_FERN", restarted);
		string draggedToTheTop = Host.Run(Host.NewSaveFolder(), VisitBeachHouse, "tap 700 215", "wait 1", "tap 582 449", "wait 1", "drag 579 339 579 700", "wait 1", "show");
		// Takes the first line starting at "Camera InteriorCamera at " and splits it on spaces.
		// Token 5, with its trailing comma trimmed, is parsed with the invariant culture so the
		// decimal point reads the same under any machine locale.
		string[] camera = draggedToTheTop.Substring(draggedToTheTop.IndexOf("Camera InteriorCamera at ")).Split('\n')[0].Split(' ');
		Assert.True(float.Parse(camera[5].TrimEnd(','), System.Globalization.CultureInfo.InvariantCulture) > 0f, "the camera follows the item to the top of the screen");
	}

	[Fact]
	public void FloorAndWallpaperFromTheInventoryChangeTheRoom() {
		// The save is seeded with one floor and one wallpaper item. The assertions expect the
		// room's floor and walls to change and no FLOOR_PLANKS item to be placed on a tile.
		string shown = Host.Run(ProgressionTests.SaveWithItems("\"FLOOR_PLANKS\": {\"current_amount\": 1}, \"WALLPAPER_STRIPES\": {\"current_amount\": 1}"), CloseEarningsPopup, "tapobject START/PLOT_1", "wait 1", "tap 860 190", "wait 3", "tap 770 230", "wait 0.5", "show", "tap 85 551", "wait 1", "tap 384 560", "wait 1", "tap 384 560", "wait 1",
			"tap 280 40", "wait 2", "tap 575 449", "wait 2", "tap 85 551", "wait 1", "tap 340 680", "wait 1", "tap 608 336", "wait 1", "tap 384 560", "wait 1", "tap 280 40", "wait 2", "tap 575 449", "wait 2", "show");
		string[] views = shown.Split("> show");
		Assert.Contains("Room floor FloorDefaultBeach, walls WallDefaultBeach", views[1]);
		Assert.Contains("Room floor FLOOR_PLANKS, walls WALLPAPER_STRIPES", views[2]);
		Assert.DoesNotContain("Item FLOOR_PLANKS", views[2]);
	}

	[Fact]
	public void AllItemsUnlockedInTheBuildProfileOffersLockedItemsInTheInventory() {
		// Replacements come in triples (file under Resources, old text, new text). This one
		// inserts "allItemsUnlocked": true just before the "worldMapMode" key, in a copy of the
		// host. The test therefore needs a save folder that never played the first-run steps.
		string unlocked = Host.BuildWith("Data/BuildProfiles/ActiveProfile/BuildProfile.json", "\"worldMapMode\"", "\"allItemsUnlocked\": true, \"worldMapMode\"");
		string shown = Host.RunIn(unlocked, Host.NewSaveFolder(), "tap 85 551", "wait 1", "tap 608 560", "wait 1", "tap 424 560", "wait 1", "show");
		Assert.Contains("ItemPopup/TitleBar/TitleLabel: \"Desk Lamp\"", shown);
		Assert.Contains("ItemPopup/Buttons/BuyButton/Content/ButtonLabel: \"Buy\"", shown);
	}
	#endregion
}
