using System;

/// <summary>
/// Extensions of arrays: entries, emptiness test, removal and grid bounds.
/// </summary>
public static class RENVEVIAArrayExtension {

	#region Methods
	/// <summary>
	/// Whether the array exists and has entries.
	/// </summary>
	public static bool IsFilled<T>(this T[] array) {
		return array != null && array.Length > 0;
	}
	/// <summary>
	/// The first entry; the default when the array is empty.
	/// </summary>
	public static T First<T>(this T[] array) {
		return array.IsFilled() ? array[0] : default(T);
	}
	/// <summary>
	/// A copy of the array without the entry at the index.
	/// </summary>
	public static T[] RemoveAt<T>(this T[] array, int index) {
		T[] result = new T[array.Length - 1];
		Array.Copy(array, 0, result, 0, index);
		Array.Copy(array, index + 1, result, index, array.Length - index - 1);
		return result;
	}
	/// <summary>
	/// Whether the row and column lie inside the grid.
	/// </summary>
	public static bool IsValid<T>(this T[,] grid, int row, int column) {
		return row >= 0 && row < grid.GetLength(0) && column >= 0 && column < grid.GetLength(1);
	}
	#endregion
}
