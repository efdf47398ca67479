using System;

/// <summary>
/// Extensions of float: sign tests and limits.
/// </summary>
public static class RENVEVIAFloatExtension {

	#region Methods
	/// <summary>
	/// Whether the value is above zero.
	/// </summary>
	public static bool IsPositive(this float value) {
		return value > 0f;
	}
	/// <summary>
	/// Whether the value is below zero.
	/// </summary>
	public static bool IsNegative(this float value) {
		return value < 0f;
	}
	/// <summary>
	/// Whether the value is zero.
	/// </summary>
	public static bool IsNeutral(this float value) {
		return value == 0f;
	}
	/// <summary>
	/// The value capped at <paramref name="maximum"/>: the smaller of both.
	/// </summary>
	public static float Max(this float value, float maximum) {
		return Math.Min(value, maximum);
	}
	/// <summary>
	/// The value floored at <paramref name="minimum"/>: the larger of both.
	/// </summary>
	public static float Min(this float value, float minimum) {
		return Math.Max(value, minimum);
	}
	#endregion
}
