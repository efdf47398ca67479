/*
 * Base class for plain game objects, holding an initialized flag that Initialize sets and empty
 * virtual hooks for subclasses to override.
 */
using UnityEngine;

public class RENVEVIAClass {

	#region Fields
	protected bool initialized;
	#endregion

	#region Properties
	public bool Initialized { get { return initialized; } }
	public virtual string Label { get { return "[NO LABEL]"; } }
	#endregion

	#region Methods
	public virtual void Initialize() {
		initialized = true;
	}
	public virtual void Update() {
		/* NOTE: Used for overriding; */
	}
	public virtual void Clear() {
		/* NOTE: Used for overriding; */
	}
	#endregion
}
