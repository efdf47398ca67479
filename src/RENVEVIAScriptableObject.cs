using UnityEngine;

/// <summary>
/// Base of the game's assets: identifier, enabled flag and initialization state.
/// </summary>
public class RENVEVIAScriptableObject : ScriptableObject {

	#region Fields
	protected string id;
	[SerializeField] protected bool isEnabled = true;
	protected bool initialized;
	#endregion

	#region Properties
	/// <summary>
	/// Identifier of the asset; its asset name unless an identifier was set.
	/// </summary>
	public string Id { get { return string.IsNullOrEmpty(id) ? name : id; } }
	/// <summary>
	/// Whether Initialize has run.
	/// </summary>
	public bool Initialized { get { return initialized; } }
	#endregion

	#region Methods
	/// <summary>
	/// Initializes the asset.
	/// </summary>
	public virtual void Initialize() {
		initialized = true;
	}
	#endregion
}
