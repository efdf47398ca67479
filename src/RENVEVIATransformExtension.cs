using UnityEngine;

/// <summary>
/// Extensions of Transform.
/// </summary>
public static class RENVEVIATransformExtension {

	#region Methods
	/// <summary>
	/// Resets the local position, rotation and scale.
	/// </summary>
	public static void ResetLocal(this Transform transform) {
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
	#endregion
}
