using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the tutorials one after another (their steps' conditions and feedback) and shows the tips once.
/// </summary>
public class TutorialManager : RENVEVIAManagerInstance<TutorialManager> {

	#region Fields
	[Tooltip("The tutorials, in the order of the tutorial chain")]
	[SerializeField] private List<TutorialQuest> tutorials = new List<TutorialQuest>();

	private TutorialQuest activeTutorial;
	private Hashtable completedTutorials = new Hashtable();
	private Hashtable shownTips = new Hashtable();
	private Hashtable data;
	#endregion

	#region Properties
	/// <summary>
	/// The tutorial that runs; null when none does.
	/// </summary>
	public TutorialQuest ActiveTutorial { get { return activeTutorial; } }

	/// <summary>
	/// The game data: the ids of the completed tutorials and of the shown tips.
	/// </summary>
	public Hashtable Data {
		get {
			if(data.IsNullOrEmpty()) {
				data = new Hashtable();
				data.Set("completed_tutorials", completedTutorials);
				data.Set("shown_tips", shownTips);
			}
			return data;
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Handles the saved game data.
	/// </summary>
	public void HandleGameData(Hashtable tutorialData) {
		if(tutorialData.IsNullOrEmpty()) {
			return;
		}
		foreach(DictionaryEntry entry in tutorialData.GetHashtable("completed_tutorials")) {
			completedTutorials.Set(entry.Key, true);
		}
		foreach(DictionaryEntry entry in tutorialData.GetHashtable("shown_tips")) {
			shownTips.Set(entry.Key, true);
		}
	}

	/// <summary>
	/// Starts the first tutorial of the chain that is not completed.
	/// </summary>
	public void SetNextTutorial() {
		activeTutorial = tutorials.Find(t => t.TutorialSettings.HasFlag(TutorialQuest.Settings.IsPartOfTutorialChain) && !completedTutorials.ContainsKey(t.Id));
	}

	/// <summary>
	/// Shows the tip (a text message) if it was never shown; while a tutorial runs, only if it ignores the active tutorial.
	/// </summary>
	public void ShowTip(string tipId, bool ignoreActiveTutorial = false) {
		if(shownTips.ContainsKey(tipId) || (activeTutorial.Exists() && !ignoreActiveTutorial)) {
			return;
		}
		shownTips.Set(tipId, true);
		GameData.SaveGameData(GameData.GameDataTypes.WorldMapData);
		TextMessage.SetMessage(tipId);
	}

	/// <summary>
	/// Handles the current step of the active tutorial; completes the tutorial after its last step and starts the next of the chain.
	/// </summary>
	public override void UpdateManager() {
		if(activeTutorial.IsNullOrEmpty()) {
			return;
		}
		TutorialObjective currentObjective = activeTutorial.CurrentObjective;
		if(currentObjective.Exists()) {
			currentObjective.HandleObjective();
		}
		if(activeTutorial.CurrentObjective.Exists()) {
			return;
		}
		completedTutorials.Set(activeTutorial.Id, true);
		GameData.SaveGameData(GameData.GameDataTypes.WorldMapData);
		SetNextTutorial();
	}
	#endregion
}
