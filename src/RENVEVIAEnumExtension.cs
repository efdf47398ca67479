using System;

/// <summary>
/// Extensions of Enum: flags.
/// </summary>
public static class RENVEVIAEnumExtension {

	#region Methods
	/// <summary>
	/// The number of flags set in the value.
	/// </summary>
	public static int GetFlagCount(this Enum value) {
		int count = 0;
		for (long flags = Convert.ToInt64(value); flags != 0; flags &= flags - 1) {
			count++;
		}
		return count;
	}
	#endregion
}
