using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the world map and the interior that is visited: builds the world map from its settings and save,
/// switches between the world map and an interior (camera, game state and game view).
/// </summary>
public class WorldMapManager : RENVEVIAManagerInstance<WorldMapManager> {

	#region Fields
	[SerializeField] private WorldMapSettings worldMapSettings;
	[SerializeField] private WorldMapCameraHandler worldMapCameraHandler;
	[SerializeField] private InteriorCameraHandler interiorCameraHandler;

	private GameData gameData = new GameData();
	private WorldMapSeason activeSeason;
	private List<Interior> enabledLevels;
	private Interior activeInterior;
	private CameraHandler activeCameraHandler;
	private Transform worldMapTransform;
	private Transform interiorTransform;
	private Transform interiorPreviewTransform;
	#endregion

	#region Properties
	/// <summary>
	/// The name of the world, as analytics progression.
	/// </summary>
	public string ActiveWorld { get { return worldMapSettings.name; } }

	/// <summary>
	/// The interior that is visited; null on the world map.
	/// </summary>
	public Interior ActiveInterior { get { return activeInterior; } }

	/// <summary>
	/// The camera handler of the world map.
	/// </summary>
	public WorldMapCameraHandler WorldMapCameraHandler { get { return worldMapCameraHandler; } }

	/// <summary>
	/// The camera handler of the current view: the world map's or the interior's.
	/// </summary>
	public CameraHandler ActiveCameraHandler { get { return activeCameraHandler; } }

	/// <summary>
	/// The root object of the world map.
	/// </summary>
	public Transform WorldMapTransform { get { return worldMapTransform; } }

	/// <summary>
	/// The root object "Interior" of the visited interior.
	/// </summary>
	public Transform InteriorTransform { get { return interiorTransform; } }

	/// <summary>
	/// The root object "InteriorPreview" of the interior previews.
	/// </summary>
	public Transform InteriorPreviewTransform { get { return interiorPreviewTransform; } }

	/// <summary>
	/// The enabled levels of the world.
	/// </summary>
	public List<Interior> EnabledLevels {
		get {
			// An empty list counts as not cached, so a world with no enabled levels searches again
			// on every call.
			if(enabledLevels.IsNullOrEmpty()) {
				enabledLevels = worldMapSettings.Levels.FindAll(l => l.IsEnabled);
			}
			return enabledLevels;
		}
	}

	/// <summary>
	/// The enabled levels that are available today, to be copied onto the world map's structure plots.
	/// </summary>
	public List<Interior> AvailableWorldMapLevels { get { return EnabledLevels.FindAll(l => l.IsAvailable()); } }

	/// <summary>
	/// The settings of the days of the week (daily levels mode).
	/// </summary>
	public WorldMapDaySettingsDropDownList WorldMapDaySettings { get { return worldMapSettings.DaySettings; } }

	private GameView ActiveGameView {
		get {
			// If both views are active, the interior view wins.
			if(RENVEVIAManagerInstance<UIManager>.Instance.IsActive<InteriorView>()) {
				return RENVEVIAManagerInstance<UIManager>.Instance.Get<InteriorView>();
			}
			if(RENVEVIAManagerInstance<UIManager>.Instance.IsActive<WorldMapView>()) {
				return RENVEVIAManagerInstance<UIManager>.Instance.Get<WorldMapView>();
			}
			return null;
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Creates the root objects of the world map and the interiors and initializes the camera handlers.
	/// </summary>
	public override void Initialize() {
		base.Initialize();

		worldMapTransform = new GameObject("WorldMap").transform;
		interiorTransform = new GameObject("Interior").transform;
		// Both interior roots start hidden; the world map shows first.
		interiorTransform.gameObject.SetActive(false);
		interiorPreviewTransform = new GameObject("InteriorPreview").transform;
		interiorPreviewTransform.gameObject.SetActive(false);

		worldMapCameraHandler.Initialize();
		interiorCameraHandler.Initialize();
		interiorCameraHandler.gameObject.SetActive(false);
		// Must match the world map camera handler, which is the only one left active above.
		activeCameraHandler = worldMapCameraHandler;
	}

	/// <summary>
	/// Loads the world map data (or starts a new one), builds the season of the world map and places its camera.
	/// </summary>
	public void InitializeWorldMap() {
		activeSeason = worldMapSettings.CurrentSeason;
		// Runs LoadGameData or NewGameData right away, so activeSeason has to be set first.
		gameData.RegisterActions(GameData.GameDataTypes.WorldMapData, SaveGameData, LoadGameData, NewGameData);

		// Built after the data is loaded or started new, so the season builds from that data.
		activeSeason.Build(worldMapTransform, worldMapTransform.name);
		worldMapCameraHandler.UpdateSettings(worldMapSettings.Width, worldMapSettings.Height);
	}

	/// <summary>
	/// Visits the interior, or returns to the world map when it is null: builds or destroys the interior,
	/// switches the camera handler, the game state and the game view.
	/// </summary>
	public void SetInterior(Interior interior = null) {
		// Read before anything switches, because the active view decides which view is cleared.
		GameView previousGameView = ActiveGameView;
		if(previousGameView.Exists()) {
			previousGameView.StartCoroutine(previousGameView.ClearView());
		}

		if(activeInterior.Exists()) {
			// Passing the interior that is already active destroys it and builds it again.
			activeInterior.Destroy();
		}
		activeInterior = interior;

		CameraHandler cameraHandler = activeInterior.Exists() ? interiorCameraHandler : worldMapCameraHandler;
		// Only switches when the handler changes; going from one interior to another keeps the
		// interior camera as it is.
		if(!cameraHandler.Equals(activeCameraHandler)) {
			// Unsubscribed before it is hidden, so the inactive handler no longer reacts.
			activeCameraHandler.Unsubscribe();
			activeCameraHandler.gameObject.SetActive(false);
			activeCameraHandler = cameraHandler;
			activeCameraHandler.gameObject.SetActive(true);
		}
		if(activeInterior.Exists()) {
			activeInterior.Build();
			// Columns as width and Rows as height, in the order the world map passes Width and
			// Height.
			interiorCameraHandler.UpdateSettings(activeInterior.LevelTemplate.Columns, activeInterior.LevelTemplate.Rows);
		}

		RENVEVIAManagerInstance<GameManager>.Instance.CurrentGameState = activeInterior.Exists() ? GameManager.GameStates.InteriorView : GameManager.GameStates.WorldMapView;
		StartCoroutine(activeInterior.Exists() ? RENVEVIAManagerInstance<UIManager>.Instance.Get<InteriorView>().Load() : RENVEVIAManagerInstance<UIManager>.Instance.Get<WorldMapView>().Load());
	}

	private void SaveGameData(Hashtable data) {
		// Saved under the current season's name. Loading reads only the current season's key, so
		// data written under another season is not read.
		data.Set(activeSeason.Season.ToString(), activeSeason.Data);
		data.Set("tutorial_data", RENVEVIAManagerInstance<TutorialManager>.Instance.Data);

		Hashtable levelsData = new Hashtable();
		// Only playable levels are written, and loading marks a level playable just by its key
		// being present, so this is what keeps IsPlayable across saves.
		EnabledLevels.HandleAction(l => l.IsPlayable, l => levelsData.Set(l.Id, l.Data));
		data.Set("levels_data", levelsData);
	}

	private void LoadGameData(Hashtable data) {
		activeSeason.HandleGameData(data.GetHashtable(activeSeason.Season.ToString()));
		RENVEVIAManagerInstance<TutorialManager>.Instance.HandleGameData(data.GetHashtable("tutorial_data"));

		// A file without levels_data loads with no level made playable.
		Hashtable levelsData = data.GetHashtable("levels_data") ?? new Hashtable();
		EnabledLevels.HandleAction(l => levelsData.ContainsKey(l.Id), l => {
			l.IsPlayable = true;
			l.HandleGameData(levelsData.GetHashtable(l.Id));
		});
	}

	private void NewGameData() {
		// Only the season starts new; tutorial and level data keep whatever state they had.
		activeSeason.NewGameData(worldMapSettings.StartRegion);
	}
	#endregion
}
