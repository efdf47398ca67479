/*
 * Declares serializable selection drop-down lists for interior quests, objectives and rating
 * objectives. The objective lists can also move saved data both ways: a lazily built Hashtable
 * maps each item's key to its Data for saving, and HandleGameData routes each saved entry back to
 * the item with a matching key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region ID Lists
[System.Serializable]
public class InteriorQuestDropDownList : RENVEVIASelectionDropDownList<InteriorQuest> {

	#region Methods
	public InteriorQuestDropDownList() : base(false) { }
	/// <summary>
	/// Copies deeply: each quest is rebuilt through the InteriorQuest copy constructor, so the new
	/// list shares no quest instances with the source.
	/// </summary>
	public InteriorQuestDropDownList(InteriorQuestDropDownList listToCopy) : base(false) {
		foreach(InteriorQuest item in listToCopy.List) {
			list.Add(new InteriorQuest(item));
		}
	}
	#endregion
}

[System.Serializable]
public class ObjectiveDropDownList : RENVEVIASelectionDropDownList<Objective> {

	#region Fields
	private Hashtable objectivesData;
	#endregion

	#region Properties
	/// <summary>
	/// Built on first read, keyed by objective Id. Once the cache is non-empty it is returned as
	/// is, so objectives added to the list afterwards do not appear in it.
	/// </summary>
	public Hashtable ObjectivesData {
		get {
			if(objectivesData.IsNullOrEmpty()) {
				objectivesData = new Hashtable();
				foreach(Objective item in list) {
					objectivesData.Set(item.Id, item.Data);
				}
			}
			return objectivesData;
		}
	}
	#endregion

	#region Methods
	public ObjectiveDropDownList() : base(false) { }
	public void HandleGameData(Hashtable objectivesData) {
		if(objectivesData.IsNullOrEmpty()) return;
		// Entries whose key matches no objective Id are skipped by the null-conditional call. A
		// duplicated Id sends the data only to the first matching objective.
		foreach(DictionaryEntry entry in objectivesData) list.Find(o => o.Id.Equals(entry.Key.ToString()))?.HandleGameData(entry.Value.ToHashtable());
	}
	#endregion
}

[System.Serializable]
public class RatingObjectiveDropDownList : RENVEVIASelectionDropDownList<RatingObjective> {

	#region Fields
	private Hashtable ratingData;
	#endregion

	#region Properties
	/// <summary>
	/// Built once and keyed by FormattedObjectiveId, not Id. A non-empty cache is reused without
	/// being rebuilt.
	/// </summary>
	public Hashtable RatingData {
		get {
			if(ratingData.IsNullOrEmpty()) {
				ratingData = new Hashtable();
				list.HandleAction(r => ratingData.Set(r.FormattedObjectiveId, r.Data));
			}
			return ratingData;
		}
	}
	#endregion

	#region Methods
	public RatingObjectiveDropDownList() : base(false) { }
	public void HandleGameData(Hashtable ratingData) {
		if(ratingData.IsNullOrEmpty()) return;
		// Saved keys must match FormattedObjectiveId exactly. Keys that match nothing are skipped.
		foreach(DictionaryEntry entry in ratingData) list.Find(r => r.FormattedObjectiveId.Equals(entry.Key.ToString()))?.HandleGameData(entry.Value.ToHashtable());
	}
	#endregion
}
#endregion
