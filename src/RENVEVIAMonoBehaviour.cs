using System;
using UnityEngine;

/// <summary>
/// Base of the game's components: initialization state, overridable update and clear, and access to the managers.
/// </summary>
public class RENVEVIAMonoBehaviour : MonoBehaviour {

	#region Fields
	protected bool initialized;
	#endregion

	#region Properties
	/// <summary>
	/// Whether Initialize has run.
	/// </summary>
	public bool Initialized { get { return initialized; } }
	/// <summary>
	/// Display name of the object.
	/// </summary>
	public virtual string Label { get { return "[NO LABEL]"; } }
	#endregion

	#region Methods
	/// <summary>
	/// Initializes the object.
	/// </summary>
	public virtual void Initialize() {
		initialized = true;
	}
	/// <summary>
	/// Called every frame.
	/// </summary>
	public virtual void Update() {
		/* NOTE: Used for overriding; */
	}
	/// <summary>
	/// Clears the object.
	/// </summary>
	public virtual void Clear() {
		/* NOTE: Used for overriding; */
	}
	/// <summary>
	/// Runs the method on the instance of the manager TM, created on first use.
	/// </summary>
	public void HandleManagerMethod<TM>(Action<TM> managerMethod) where TM : RENVEVIAManagerInstance<TM> {
		managerMethod(RENVEVIAManagerInstance<TM>.Instance);
	}
	#endregion
}
