/// <summary>
/// Extensions of string: formatting and logging.
/// </summary>
public static class RENVEVIAStringExtension {

	#region Fields
	private const string vowels = "aeiouAEIOU";
	#endregion

	#region Methods
	/// <summary>
	/// The text with its first letter in upper case.
	/// </summary>
	public static string Capitalize(this string text) {
		return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
	}
	/// <summary>
	/// The format filled with the arguments.
	/// </summary>
	public static string FormatString(this string format, params object[] args) {
		return string.Format(format, args);
	}
	/// <summary>
	/// Whether the text starts with a vowel (for "a" or "an").
	/// </summary>
	public static bool StartsWithVowel(this string text) {
		return !string.IsNullOrEmpty(text) && vowels.IndexOf(text[0]) >= 0;
	}
	/// <summary>
	/// Logs the format filled with the arguments as an error.
	/// </summary>
	public static void LogError(this string format, params object[] args) {
		RENVEVIATools.LogError(format, false, args);
	}
	#endregion
}
