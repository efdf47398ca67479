using System;

/// <summary>
/// Extensions of double: sign test, limits and formatting of amounts.
/// </summary>
public static class RENVEVIADoubleExtension {

	#region Fields
	private static readonly string[] amountSuffixes = { "", "K", "M", "B", "T" };
	#endregion

	#region Methods
	/// <summary>
	/// Whether the value is above zero.
	/// </summary>
	public static bool IsPositive(this double value) {
		return value > 0d;
	}
	/// <summary>
	/// The value capped at <paramref name="maximum"/>: the smaller of both.
	/// </summary>
	public static double Max(this double value, double maximum) {
		return Math.Min(value, maximum);
	}
	/// <summary>
	/// The value floored at <paramref name="minimum"/>: the larger of both.
	/// </summary>
	public static double Min(this double value, double minimum) {
		return Math.Max(value, minimum);
	}
	/// <summary>
	/// The whole amount shortened for a label, thousands as K, millions as M, ... with one decimal (e.g. 1234 as "1.2K"),
	/// put into the format (e.g. "+{0}") when one is given.
	/// </summary>
	public static string FormatAmount(this double value, string format = null) {
		double amount = Math.Floor(value);
		int suffix = 0;
		while (Math.Abs(amount) >= 1000d && suffix < amountSuffixes.Length - 1) {
			amount /= 1000d;
			suffix++;
		}
		string formattedAmount = (Math.Truncate(amount * 10d) / 10d).ToString("0.#") + amountSuffixes[suffix];
		return format == null ? formattedAmount : string.Format(format, formattedAmount);
	}
	#endregion
}
