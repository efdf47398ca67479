using System.Collections.Generic;

/// <summary>
/// Extensions of Dictionary: emptiness tests, reading with a default and writing over.
/// </summary>
public static class RENVEVIADictionaryExtension {

	#region Methods
	/// <summary>
	/// Whether the dictionary exists and has entries.
	/// </summary>
	public static bool IsFilled<K, V>(this Dictionary<K, V> dictionary) {
		return dictionary != null && dictionary.Count > 0;
	}
	/// <summary>
	/// Whether the dictionary is null or has no entries.
	/// </summary>
	public static bool IsNullOrEmpty<K, V>(this Dictionary<K, V> dictionary) {
		return !dictionary.IsFilled();
	}
	/// <summary>
	/// The value of the key; <paramref name="defaultValue"/> when the key is missing.
	/// </summary>
	public static V Get<K, V>(this Dictionary<K, V> dictionary, K key, V defaultValue = default(V)) {
		V value;
		return dictionary.TryGetValue(key, out value) ? value : defaultValue;
	}
	/// <summary>
	/// Sets the value of the key, adding or replacing it.
	/// </summary>
	public static void Set<K, V>(this Dictionary<K, V> dictionary, K key, V value) {
		dictionary[key] = value;
	}
	#endregion
}
