// Stand-in for NGUI's UIRoot (with the game's own originalHeight), written from the game's callers:
// the size of the UI in UI pixels, and the scale that fits manualHeight pixels into the height of its cameras.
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

	private int manualHeightValue = 720;

	/// <summary>
	/// The height the UI was laid out for, before the game fitted manualHeight to the screen's aspect.
	/// </summary>
	public int originalHeight;
	#endregion

	#region Properties
	/// <summary>
	/// Gets or sets the height of the screen in UI pixels; the root scales so that they fill the height of an orthographic camera of size 1.
	/// </summary>
	public int manualHeight
	{
		get
		{
			return this.manualHeightValue;
		}
		set
		{
			this.manualHeightValue = value;
			base.transform.localScale = Vector3.one * (2f / value);
		}
	}
	#endregion
}
