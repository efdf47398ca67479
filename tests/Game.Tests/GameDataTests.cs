/*
 * Checks GameData against a real file in a temp save folder. With no PlayerData.json, the new-game
 * callback runs. With a save, what the save callback wrote reads back in a fresh GameData.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// GameData: a new game without a save file, and the save and load round trip through the file.
/// </summary>
public class GameDataTests {

	#region Methods
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test. The variable must
	/// be set before persistentDataPath is read. That getter creates the folder, so File.Delete
	/// finds the directory and does nothing when there is no file.
	/// </summary>
	public GameDataTests() {
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "GameDataTests"));
		EngineLoop.Reset();
		File.Delete(Path.Combine(Application.persistentDataPath, "PlayerData.json"));
	}

	[Fact]
	public void StartsNewGameWithoutSave() {
		bool newGameStarted = false;
		new GameData().RegisterActions(GameData.GameDataTypes.PlayerData, data => { }, data => Assert.Fail("nothing to load"), () => newGameStarted = true);
		Assert.True(newGameStarted);
	}

	[Fact]
	public void LoadsWhatWasSaved() {
		int gems = 0;
		new GameData().RegisterActions(GameData.GameDataTypes.PlayerData, data => {
			data.Set("current_options", 3);
			data.Set("last_update", "2026-12-12T09:33:13.5");
			data.Set("Currencies", new Hashtable { { 0, new Hashtable { { "current_amount", gems.ToString() } } } });
		}, data => { }, () => gems = 150);
		// The first RegisterActions found no save and set gems to 150. The save callback reads
		// gems only when saving, so the assertions expect 120.
		gems = 120;
		GameData.SaveGameData(GameData.GameDataTypes.PlayerData, 0.5f);
		EngineLoop.Run(1f);

		Hashtable loadedData = null;
		new GameData().RegisterActions(GameData.GameDataTypes.PlayerData, data => { }, data => loadedData = data, () => Assert.Fail("the save exists"));
		Assert.Equal(3, loadedData.Get("current_options").ToInt());
		Assert.Equal("2026-12-12T09:33:13.5", loadedData.Get("last_update"));
		// The currency table was saved under the int key 0 but is read back under the string "0",
		// as keys come back from the JSON file.
		Assert.Equal("120", loadedData.GetHashtable("Currencies").GetHashtable("0").Get("current_amount"));
	}
	#endregion
}
