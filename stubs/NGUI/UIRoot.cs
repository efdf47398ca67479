// Stand-in for NGUI's UIRoot (with the game's own originalHeight), written from the game's callers:
// the size of the UI in UI pixels.
using UnityEngine;

/// <summary>
/// The root of a UI: the size of the screen in UI pixels.
/// </summary>
public class UIRoot : MonoBehaviour
{
	#region Fields
	/// <summary>
	/// The width of the screen in UI pixels.
	/// </summary>
	public int manualWidth = 1280;

	/// <summary>
	/// The height of the screen in UI pixels.
	/// </summary>
	public int manualHeight = 720;

	/// <summary>
	/// The height the UI was laid out for, before the game fitted manualHeight to the screen's aspect.
	/// </summary>
	public int originalHeight;
	#endregion
}
