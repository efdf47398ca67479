using System;
using System.Collections.Generic;

/// <summary>
/// Extensions of List: emptiness tests, entries, actions on the entries and safe adding and removing.
/// </summary>
public static class RENVEVIAListExtension {

	#region Methods
	/// <summary>
	/// Whether the list exists and has entries.
	/// </summary>
	public static bool IsFilled<T>(this List<T> list) {
		return list != null && list.Count > 0;
	}
	/// <summary>
	/// Whether the list is null or has no entries.
	/// </summary>
	public static bool IsNullOrEmpty<T>(this List<T> list) {
		return !list.IsFilled();
	}
	/// <summary>
	/// The first entry; the default when the list is empty.
	/// </summary>
	public static T First<T>(this List<T> list) {
		return list.IsFilled() ? list[0] : default(T);
	}
	/// <summary>
	/// The last entry; the default when the list is empty.
	/// </summary>
	public static T Last<T>(this List<T> list) {
		return list.IsFilled() ? list[list.Count - 1] : default(T);
	}
	/// <summary>
	/// A random entry; the default when the list is empty.
	/// </summary>
	public static T RandomEntry<T>(this List<T> list) {
		return list.IsFilled() ? list[UnityEngine.Random.Range(0, list.Count)] : default(T);
	}
	/// <summary>
	/// Runs the action on every entry.
	/// </summary>
	public static void HandleAction<T>(this List<T> list, Action<T> action) {
		list.HandleAction(entry => true, action);
	}
	/// <summary>
	/// Runs the action on every entry that meets the condition; the entries are taken before the first action runs.
	/// </summary>
	public static void HandleAction<T>(this List<T> list, Func<T, bool> condition, Action<T> action) {
		if (list == null) return;
		foreach (T entry in list.ToArray()) {
			if (condition(entry)) action(entry);
		}
	}
	/// <summary>
	/// Adds the entry when the list does not hold it.
	/// </summary>
	public static void SafelyAdd<T>(this List<T> list, T entry) {
		if (!list.Contains(entry)) list.Add(entry);
	}
	/// <summary>
	/// Removes the entry when the list holds it.
	/// </summary>
	public static void SafelyRemove<T>(this List<T> list, T entry) {
		if (list.Contains(entry)) list.Remove(entry);
	}
	/// <summary>
	/// Adds the entry until the list holds <paramref name="count"/> entries (e.g. one ticket per chance).
	/// </summary>
	public static void Update<T>(this List<T> list, T entry, int count) {
		while (list.Count < count) {
			list.Add(entry);
		}
	}
	/// <summary>
	/// Runs the clear action on every entry, then removes all entries.
	/// </summary>
	public static void Clear<T>(this List<T> list, Action<T> clearAction) {
		list.HandleAction(clearAction);
		list.Clear();
	}
	#endregion
}
