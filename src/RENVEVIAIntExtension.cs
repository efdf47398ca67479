using System;

/// <summary>
/// Extensions of int: sign tests, limits and formatting.
/// </summary>
public static class RENVEVIAIntExtension {

	#region Fields
	private const int defaultIdDigits = 2;
	#endregion

	#region Methods
	/// <summary>
	/// Whether the value is above zero.
	/// </summary>
	public static bool IsPositive(this int value) {
		return value > 0;
	}
	/// <summary>
	/// Whether the value is below zero.
	/// </summary>
	public static bool IsNegative(this int value) {
		return value < 0;
	}
	/// <summary>
	/// Whether the value is zero.
	/// </summary>
	public static bool IsNeutral(this int value) {
		return value == 0;
	}
	/// <summary>
	/// Whether the value is one.
	/// </summary>
	public static bool IsSingular(this int value) {
		return value == 1;
	}
	/// <summary>
	/// The value capped at <paramref name="maximum"/>: the smaller of both.
	/// </summary>
	public static int Max(this int value, int maximum) {
		return Math.Min(value, maximum);
	}
	/// <summary>
	/// The value floored at <paramref name="minimum"/>: the larger of both.
	/// </summary>
	public static int Min(this int value, int minimum) {
		return Math.Max(value, minimum);
	}
	/// <summary>
	/// The value with leading zeros to the number of digits, e.g. 7 as "007".
	/// </summary>
	public static string FormatId(this int value, int digits) {
		return value.ToString(new string('0', digits));
	}
	/// <summary>
	/// The prefix and the value with two digits, e.g. "PageIndicator_07".
	/// </summary>
	public static string FormatId(this int value, string prefix) {
		return value.FormatId(prefix, defaultIdDigits);
	}
	/// <summary>
	/// The prefix and the value with leading zeros to the number of digits, e.g. "PageIndicator_007".
	/// </summary>
	public static string FormatId(this int value, string prefix, int digits) {
		return string.Format("{0}_{1}", prefix, value.FormatId(digits));
	}
	/// <summary>
	/// The value in seconds as a time, e.g. "4:05" or "1:04:05" in short notation.
	/// </summary>
	public static string FormatTime(this int seconds, TimeNotations timeNotation) {
		TimeSpan time = TimeSpan.FromSeconds(seconds.Min(0));
		return time.TotalHours >= 1 ? string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds) : string.Format("{0}:{1:00}", time.Minutes, time.Seconds);
	}
	/// <summary>
	/// The amount shortened for a label, see <see cref="RENVEVIADoubleExtension.FormatAmount"/>.
	/// </summary>
	public static string FormatAmount(this int value, string format = null) {
		return ((double)value).FormatAmount(format);
	}
	#endregion

	#region Nested Classes and Enums
	public enum TimeNotations {
		Short
	}
	#endregion
}
