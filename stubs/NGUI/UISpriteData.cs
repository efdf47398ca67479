// Stand-in for NGUI's UISpriteData, written from the game's callers: an atlas entry's name and size.

/// <summary>
/// The entry of one sprite in an atlas.
/// </summary>
public class UISpriteData
{
	#region Fields
	/// <summary>
	/// The sprite's name.
	/// </summary>
	public string name;

	/// <summary>
	/// The sprite's width in pixels.
	/// </summary>
	public int width;

	/// <summary>
	/// The sprite's height in pixels.
	/// </summary>
	public int height;
	#endregion
}
