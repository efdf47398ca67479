using System.Collections;

/// <summary>
/// Extensions of Hashtable, the form of the game's saved data: values are read as strings or nested Hashtables.
/// </summary>
public static class RENVEVIAHashtableExtension {

	#region Methods
	/// <summary>
	/// The value of the key as a string; null when the key is missing.
	/// </summary>
	public static string Get(this Hashtable hashtable, object key) {
		object value = hashtable[key];
		return value == null ? null : value.ToString();
	}
	/// <summary>
	/// The value of the key as a Hashtable; null when the key is missing or holds no Hashtable.
	/// </summary>
	public static Hashtable GetHashtable(this Hashtable hashtable, object key) {
		return hashtable[key] as Hashtable;
	}
	/// <summary>
	/// Sets the value of the key, adding or replacing it.
	/// </summary>
	public static void Set(this Hashtable hashtable, object key, object value) {
		hashtable[key] = value;
	}
	/// <summary>
	/// Sets the value of the key when the condition holds.
	/// </summary>
	public static void SetIf(this Hashtable hashtable, object key, object value, bool condition) {
		if (condition) hashtable[key] = value;
	}
	/// <summary>
	/// Removes the key when the Hashtable holds it.
	/// </summary>
	public static void SafelyRemove(this Hashtable hashtable, object key) {
		hashtable.Remove(key);
	}
	#endregion
}
