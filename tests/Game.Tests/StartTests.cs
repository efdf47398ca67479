using Xunit;

/// <summary>
/// J1: the game starts from the host and shows the world map with the sidebar, the currencies and the main theme.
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
	#endregion
}
