using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A step of a tutorial: its feedback (arrows) shows until all its conditions are met.
/// </summary>
[Serializable]
public class TutorialObjective : RENVEVIAClass {

	#region Fields
	[Tooltip("The conditions that complete the step")]
	[SerializeField] private List<TutorialCondition> conditions = new List<TutorialCondition>();
	[Tooltip("The feedback shown during the step")]
	[SerializeField] private List<TutorialFeedback> feedback = new List<TutorialFeedback>();
	[Tooltip("Is the rewards tab of the level popup shown during the step")]
	[SerializeField] private bool rewardsTabActive;

	[NonSerialized] private bool completed;
	#endregion

	#region Properties
	/// <summary>
	/// Whether the rewards tab of the level popup is shown during the step.
	/// </summary>
	public bool RewardsTabActive { get { return rewardsTabActive; } }

	/// <summary>
	/// Whether all the conditions of the step were met.
	/// </summary>
	public bool Completed { get { return completed; } }
	#endregion

	#region Methods
	/// <summary>
	/// Shows the feedback of the step.
	/// </summary>
	public override void Initialize() {
		base.Initialize();
		feedback.HandleAction(f => f.Initialize());
	}

	/// <summary>
	/// Shows the feedback on the first call, then checks the conditions; when all are met, clears the step and completes it.
	/// </summary>
	public void HandleObjective() {
		if(!initialized) {
			Initialize();
		}
		conditions.HandleAction(c => c.HandleCondition());
		if(conditions.TrueForAll(c => c.ConditionMet)) {
			Clear();
			completed = true;
		}
	}

	/// <summary>
	/// Removes the feedback and resets the conditions.
	/// </summary>
	public override void Clear() {
		feedback.HandleAction(f => f.Clear());
		conditions.HandleAction(c => c.Clear());
	}
	#endregion
}
