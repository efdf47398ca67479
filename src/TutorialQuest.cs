/*
 * Declares a quest with tutorial flag settings and an ordered list of tutorial objectives,
 * exposing the first objective that is not yet completed.
 */
using UnityEngine;

public class TutorialQuest : Quest {

	#region Fields
	/// <summary>
	/// Settings is a flags enum; this default sets only the tool-mode bit, 4.
	/// </summary>
	[SerializeField] private Settings tutorialSettings = Settings.ToolModeAllowed;
	[SerializeField] private System.Collections.Generic.List<TutorialObjective> tutorialObjectives = new System.Collections.Generic.List<TutorialObjective>();
	private bool started;
	#endregion

	#region Properties
	public Settings TutorialSettings { get { return tutorialSettings; } }
	public bool Started { get { return started; } }
	/// <summary>
	/// Returns null when every objective is completed or the list is empty.
	/// </summary>
	public TutorialObjective CurrentObjective { get { return tutorialObjectives.Find(o => !o.Completed); } }
	#endregion

	#region Methods
	#endregion

	#region Specific Methods
	#endregion

	#region Nested Classes and Enums
	[System.Flags]
	public enum Settings {
		IsPartOfTutorialChain = 1,
		HasTutorialSteps = 2,
		ToolModeAllowed = 4
	}
	#endregion
}
