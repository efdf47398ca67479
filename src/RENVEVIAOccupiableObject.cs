using UnityEngine;

/// <summary>
/// A pooled object that is free or occupied (e.g. an AudioObject playing a sound).
/// </summary>
public class RENVEVIAOccupiableObject : RENVEVIAMonoBehaviour {

	#region Fields
	protected OccupationStates occupationState = OccupationStates.Free;
	#endregion

	#region Properties
	/// <summary>
	/// Whether the object is free or occupied.
	/// </summary>
	public OccupationStates OccupationState { get { return occupationState; } }
	/// <summary>
	/// Whether the object can be taken into use.
	/// </summary>
	public virtual bool IsAvailable { get { return occupationState.Equals(OccupationStates.Free); } }
	#endregion

	#region Methods
	/// <summary>
	/// Updates the object while it is in use; called by its owner.
	/// </summary>
	public virtual void UpdateObject() {
		/* NOTE: Used for overriding; */
	}
	/// <summary>
	/// Releases the object.
	/// </summary>
	public virtual void ClearObject() {
		occupationState = OccupationStates.Free;
	}
	#endregion

	#region Nested Classes and Enums
	public enum OccupationStates {
		Free,
		Occupied
	}
	#endregion
}
