using UnityEngine;
using RENVEVIA;
using System;

/// <summary>
/// InteriorQuest.
/// </summary>
[Serializable]
public class InteriorQuest : RENVEVIAClass
{	
	#region Private Variables
	
	[HideInInspector]
	[Tooltip("The assigned quest")]
	[SerializeField]
	private Quest quest = null;
	
	[HideInInspector]
	[SerializeField]
	private InteriorCameraSettings interiorCameraSettings = new InteriorCameraSettings();
	
	/// <summary>
	/// Not serialized and not copied, so it is Static after loading and in every copy.
	/// </summary>
	[NonSerialized]
	private QuestTypes questType = QuestTypes.Static;
	
	#endregion
	
	/// <summary>
	/// Initializes a new instance of the <see cref="InteriorQuest"/> class.
	/// </summary>
	public InteriorQuest()
	{
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="InteriorQuest"/> class.
	/// </summary>
	/// <param name="questToCopy">Interior to copy.</param>
	public InteriorQuest(InteriorQuest questToCopy)
	{
		// The quest is cloned, but the camera settings object is shared by reference with the
		// source.
		quest = UnityEngine.Object.Instantiate(questToCopy.Quest);
		interiorCameraSettings = questToCopy.InteriorCameraSettings;
    }
	
	#region Public Properties
	
	public Quest Quest
	{
		get { return quest; }
	}
	
	public InteriorCameraSettings InteriorCameraSettings
	{
		get { return interiorCameraSettings; }
	}

	public string DisplayName
	{
		get { return quest.Exists() ? quest.DisplayName : string.Empty; }
	}

	public string Description
	{
		get { return quest.Exists() ? quest.Description : string.Empty; }
	}
	
	public string ObjectiveRatio
	{
		// Counts objectives whose state is Completed or later in the enum: 2 of 5 done gives
		// "2/5". Empty when there is no quest.
		get { return quest.Exists() ? "{0}/{1}".FormatString(quest.Objectives.FindAll(o => o.ObjectiveState >= Objective.ObjectiveStates.Completed).Count, quest.Objectives.Count) : string.Empty; }
    }

	/// <summary>
	/// The quest types.
	/// </summary>
	public enum QuestTypes
	{
		/// <summary>
		/// The static type of quest
		/// </summary>
		Static,
        /// <summary>
        /// The dynamic type of quest.
        /// </summary>
		Dynamic,
		/// <summary>
		/// The tutorial type of quest.
		/// </summary>
		Tutorial
    }

	#endregion
}
