/*
 * Holds the active build profile as a lazily loaded singleton asset that groups the build,
 * application, game, audio and castaway home settings, and defines a drop-down list type for
 * choosing profiles from an assets folder. Instance loads the asset from Resources on first access
 * and caches it for later calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildProfile : RENVEVIAScriptableObject {
	private static BuildProfile instance;
	[SerializeField] private BuildSettings buildSettings = new BuildSettings();
	[SerializeField] private ApplicationSettings applicationSettings = new ApplicationSettings();
	[SerializeField] private GameSettings gameSettings = new GameSettings();
	[SerializeField] private AudioSettings audioSettings = new AudioSettings();
	[SerializeField] private CastawayHomeSettings castawayHomeSettings = new CastawayHomeSettings();

	private RENVEVIAEditorMenuDropDownList settingsList = new RENVEVIAEditorMenuDropDownList();

	public static BuildProfile Instance {
		get {
			// The load runs again on every access while the cached value still counts as null or
			// empty, so a missing asset gives null on each read.
			SetInstance();
			return instance;
		}
	}

	private static void SetInstance() {
		if (instance.IsNullOrEmpty()) {
			instance = Resources.Load<BuildProfile>("Data/BuildProfiles/ActiveProfile/BuildProfile");
		}
	}

	public BuildSettings BuildSettings { get { return buildSettings; } }
	public ApplicationSettings ApplicationSettings { get { return applicationSettings; } }
	public GameSettings GameSettings { get { return gameSettings; } }
	public AudioSettings AudioSettings { get { return audioSettings; } }
	public CastawayHomeSettings CastawayHomeSettings { get { return castawayHomeSettings; } }

	public override void Initialize() {
		base.Initialize();
		settingsList.List.HandleAction(l => { l.Initialize(); });
	}
}

public class BuildProfileDropDownList : RENVEVIAScriptableObjectDropDownList<BuildProfile> {
	public BuildProfileDropDownList(AssetBundleManager.LoadAssetModes loadAssetMode, string assetsFolder) : base(loadAssetMode, assetsFolder, true, false) {}
}
