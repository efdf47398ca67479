using UnityEngine;

/// <summary>
/// Extensions of Color.
/// </summary>
public static class RENVEVIAColorExtension {

	#region Methods
	/// <summary>
	/// The color with its red, green and blue multiplied by the factor (a shade); alpha kept.
	/// </summary>
	public static Color MultiplyColor(this Color color, float factor) {
		return new Color(color.r * factor, color.g * factor, color.b * factor, color.a);
	}
	/// <summary>
	/// The color with the alpha.
	/// </summary>
	public static Color GetColorWithAlpha(this Color color, float alpha) {
		return new Color(color.r, color.g, color.b, alpha);
	}
	#endregion
}
