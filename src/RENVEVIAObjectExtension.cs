using System.Collections;

/// <summary>
/// Extensions of any object: existence tests and conversions of saved values.
/// </summary>
public static class RENVEVIAObjectExtension {

	#region Methods
	/// <summary>
	/// Whether the object is not null; a destroyed Unity object counts as null.
	/// </summary>
	public static bool Exists<T>(this T obj) {
		return obj is UnityEngine.Object unityObject ? unityObject != null : obj != null;
	}
	/// <summary>
	/// Whether the object does not exist, or is an empty string or an empty collection.
	/// </summary>
	public static bool IsNullOrEmpty<T>(this T obj) {
		if (!obj.Exists()) return true;
		if (obj is string text) return text.Length == 0;
		return obj is ICollection collection && collection.Count == 0;
	}
	/// <summary>
	/// Whether the object exists and is not an empty string or an empty collection.
	/// </summary>
	public static bool IsFilled<T>(this T obj) {
		return !obj.IsNullOrEmpty();
	}
	/// <summary>
	/// The value as an int; <paramref name="defaultValue"/> when it is missing or not a number.
	/// </summary>
	public static int ToInt(this object value, int defaultValue = 0) {
		int result;
		return value.Exists() && int.TryParse(value.ToString(), out result) ? result : defaultValue;
	}
	/// <summary>
	/// The value as a bool; <paramref name="defaultValue"/> when it is missing or not a bool.
	/// </summary>
	public static bool ToBool(this object value, bool defaultValue = false) {
		bool result;
		return value.Exists() && bool.TryParse(value.ToString(), out result) ? result : defaultValue;
	}
	/// <summary>
	/// The value as a double; <paramref name="defaultValue"/> when it is missing or not a number.
	/// </summary>
	public static double ToDouble(this object value, double defaultValue = 0) {
		double result;
		return value.Exists() && double.TryParse(value.ToString(), out result) ? result : defaultValue;
	}
	/// <summary>
	/// The value as a Hashtable; null when it is none.
	/// </summary>
	public static Hashtable ToHashtable(this object value) {
		return value as Hashtable;
	}
	#endregion
}
