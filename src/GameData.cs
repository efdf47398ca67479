using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The saved game, one JSON file per data type in the persistent data path. The owner of a type registers how its data
/// is gathered, loaded and started new; saves are asked for from anywhere and written once their delay has passed.
/// </summary>
public class GameData {

	#region Fields
	/// <summary>
	/// Shared by all data types: while any type is loading, save requests for every type are
	/// dropped, so saves asked for by a load or new-game action never write half-loaded data.
	/// </summary>
	private static bool isLoading;
	private static GameDataSaver saver;

	private GameDataTypes gameDataType;
	private Action<Hashtable> saveAction;
	#endregion

	#region Properties
	private static GameDataSaver Saver {
		get {
			// Not kept across scenes: after the scene unloads, a fresh saver starts with no
			// registered types and ignores saves until they register again.
			if (!saver.Exists()) saver = new GameObject("[GameData]").AddComponent<GameDataSaver>();
			return saver;
		}
	}
	private string FilePath { get { return Path.Combine(Application.persistentDataPath, string.Format("{0}.json", gameDataType)); } }
	#endregion

	#region Methods
	/// <summary>
	/// Registers the data type's actions, then loads its saved data, or starts a new game when there is none, and saves.
	/// </summary>
	/// <param name="saveAction">Fills the given Hashtable with the data to save.</param>
	/// <param name="loadAction">Takes the saved data.</param>
	/// <param name="newGameAction">Starts the data of a new game.</param>
	public void RegisterActions(GameDataTypes gameDataType, Action<Hashtable> saveAction, Action<Hashtable> loadAction, Action newGameAction) {
		this.gameDataType = gameDataType;
		this.saveAction = saveAction;
		// Registered before loading because the save at the end of this method returns early for
		// types that are not registered. Registering a type again replaces its earlier GameData.
		Saver.RegisteredGameData[gameDataType] = this;
		isLoading = true;
		try {
			// DateParseHandling.None keeps date-like strings as written. Without it, Json.NET
			// would turn them into DateTime, and ToString would give them back in another format.
			if (File.Exists(FilePath)) loadAction(ToHashtable(JsonConvert.DeserializeObject<JObject>(File.ReadAllText(FilePath), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None })));
			else newGameAction();
		}
		finally {
			// In a finally block so a throwing load action does not leave every later save
			// blocked.
			isLoading = false;
		}
		// Only queued here; the file is written at the next LateUpdate.
		SaveGameData(gameDataType);
	}
	/// <summary>
	/// Saves the data type once the delay has passed, at the end of a frame; a save of the type already due earlier covers it.
	/// Nothing is saved while data is being loaded.
	/// </summary>
	public static void SaveGameData(GameDataTypes gameDataType, float delay = 0) {
		if (isLoading || !Saver.RegisteredGameData.ContainsKey(gameDataType)) return;
		// Real time ignores Time.timeScale, so saves still come due while the game is paused. A
		// delay of 2 at 10 s makes the save due at 12 s.
		float saveTime = Time.realtimeSinceStartup + delay;
		// The earlier time wins: a save due at 11 stays when another asks for 15, and one asking
		// for 11 replaces a save due at 15.
		if (!Saver.PendingSaves.ContainsKey(gameDataType) || saveTime < Saver.PendingSaves[gameDataType]) Saver.PendingSaves[gameDataType] = saveTime;
	}

	private void Save() {
		Hashtable data = new Hashtable();
		saveAction(data);
		File.WriteAllText(FilePath, JsonConvert.SerializeObject(data, Formatting.Indented));
	}
	private static Hashtable ToHashtable(JObject json) {
		Hashtable data = new Hashtable();
		foreach (JProperty property in json.Properties()) {
			JValue value = property.Value as JValue;
			// Every leaf value comes back as a string or null (3 gives "3", true gives "True");
			// the load actions have to parse them.
			data[property.Name] = property.Value is JObject nestedJson ? ToHashtable(nestedJson) : value.Value == null ? null : value.Value.ToString();
		}
		return data;
	}
	#endregion

	#region Nested Classes and Enums
	public enum GameDataTypes {
		PlayerData,
		WorldMapData
	}

	/// <summary>
	/// The hidden object that holds the registered data types and their pending saves; it writes the saves that are due at the
	/// end of each frame, and all of them when the game is paused or quits. The scene's end takes them with it.
	/// </summary>
	private class GameDataSaver : MonoBehaviour {
		public readonly Dictionary<GameDataTypes, GameData> RegisteredGameData = new Dictionary<GameDataTypes, GameData>();
		public readonly Dictionary<GameDataTypes, float> PendingSaves = new Dictionary<GameDataTypes, float>();

		private void LateUpdate() {
			SavePendingGameData(true);
		}
		private void OnApplicationPause(bool isPaused) {
			if (isPaused) SavePendingGameData(false);
		}
		private void OnApplicationQuit() {
			SavePendingGameData(false);
		}
		private void SavePendingGameData(bool dueOnly) {
			// Iterates over a copy because the loop removes entries from PendingSaves.
			foreach (KeyValuePair<GameDataTypes, float> pendingSave in new List<KeyValuePair<GameDataTypes, float>>(PendingSaves)) {
				if (dueOnly && pendingSave.Value > Time.realtimeSinceStartup) continue;
				// Removed before saving, so a save asked for by the save action itself stays
				// queued.
				PendingSaves.Remove(pendingSave.Key);
				RegisteredGameData[pendingSave.Key].Save();
			}
		}
	}
	#endregion
}
