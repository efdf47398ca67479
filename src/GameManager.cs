using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The root manager: the other managers are created from their prefabs and parented to it; it starts the game and updates the managers.
/// </summary>
public class GameManager : RENVEVIAManagerInstance<GameManager> {

	#region Fields
	/// <summary>
	/// The managers in the order in which they are created at start: localization before the UI, the player data before the world map.
	/// </summary>
	private static readonly Type[] startManagerTypes = {
		typeof(LocalizationManager),
		typeof(ResourceManager),
		typeof(ItemManager),
		typeof(ThemeEventManager),
		typeof(PowerUpManager),
		typeof(BoosterPackManager),
		typeof(AudioManager),
		typeof(AnalyticsManager),
		typeof(InAppPurchaseManager),
		typeof(AdPurchaseManager),
		typeof(UIManager),
		typeof(UnitySocialManager),
		typeof(PlayerManager),
		typeof(TutorialManager),
		typeof(WorldMapManager)
	};

	private List<RENVEVIAManager> managers = new List<RENVEVIAManager>();
	private GameStates currentGameState = GameStates.WorldMapView;
	#endregion

	#region Properties
	/// <summary>
	/// The current state of the game: the world map or an interior is shown.
	/// </summary>
	public GameStates CurrentGameState { get { return currentGameState; } set { currentGameState = value; } }
	#endregion

	#region Methods
	/// <summary>
	/// Initializes the build profile and creates the managers that initialize on start.
	/// </summary>
	public override void Initialize() {
		base.Initialize();
		BuildProfile.Instance.Initialize();
		foreach(Type managerType in startManagerTypes) {
			if(!managers.Exists(m => m.GetType().Equals(managerType)) && LoadManager(managerType).InitializeType.Equals(InitializeTypes.OnStart)) {
				CreateManager(managerType);
			}
		}
	}

	/// <summary>
	/// Starts the managers, initializes the UI objects that initialize on start and shows the world map.
	/// </summary>
	public override void StartGame() {
		for(int i = 0; i < managers.Count; i++) {
			managers[i].StartGame();
		}
		RENVEVIAManagerInstance<UIManager>.Instance.InitializeUIObjects(UIObject.InitializeTypes.OnStart);
		RENVEVIAManagerInstance<WorldMapManager>.Instance.SetInterior();
	}

	/// <summary>
	/// Updates the managers that require an update.
	/// </summary>
	public override void Update() {
		for(int i = 0; i < managers.Count; i++) {
			if(managers[i].RequiresUpdate) {
				managers[i].UpdateManager();
			}
		}
	}

	/// <summary>
	/// Creates the manager from its prefab "Prefabs/Managers/[type]" and initializes it.
	/// </summary>
	public void CreateManager<T>() where T : RENVEVIAManager {
		CreateManager(typeof(T));
	}

	/// <summary>
	/// Destroys the manager.
	/// </summary>
	public void DestroyManager<T>() where T : RENVEVIAManager {
		RENVEVIAManager manager = managers.Find(m => m is T);
		if(manager.Exists()) {
			managers.Remove(manager);
			Destroy(manager.gameObject);
		}
	}

	/// <summary>
	/// Unloads the assets that are no longer used.
	/// </summary>
	public void UnloadUnusedAssets() {
		Resources.UnloadUnusedAssets();
	}

	private RENVEVIAManager LoadManager(Type managerType) {
		return Resources.Load<RENVEVIAManager>(string.Format("Prefabs/Managers/{0}", managerType.Name));
	}

	private void CreateManager(Type managerType) {
		RENVEVIAManager manager = Instantiate(LoadManager(managerType));
		managers.Add(manager);
		manager.Initialize();
	}
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// The states of the game.
	/// </summary>
	public enum GameStates {
		WorldMapView,
		InteriorView
	}
	#endregion
}
