using System.Collections.Generic;

/// <summary>
/// Extensions of HashSet: emptiness tests and safe adding and removing.
/// </summary>
public static class RENVEVIAHashSetExtension {

	#region Methods
	/// <summary>
	/// Whether the set exists and has entries.
	/// </summary>
	public static bool IsFilled<T>(this HashSet<T> set) {
		return set != null && set.Count > 0;
	}
	/// <summary>
	/// Whether the set is null or has no entries.
	/// </summary>
	public static bool IsNullOrEmpty<T>(this HashSet<T> set) {
		return !set.IsFilled();
	}
	/// <summary>
	/// Adds the entry when the set does not hold it.
	/// </summary>
	public static void SafelyAdd<T>(this HashSet<T> set, T entry) {
		set.Add(entry);
	}
	/// <summary>
	/// Removes the entry when the set holds it.
	/// </summary>
	public static void SafelyRemove<T>(this HashSet<T> set, T entry) {
		set.Remove(entry);
	}
	#endregion
}
