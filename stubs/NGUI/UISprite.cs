// Stand-in for NGUI's UISprite, written from the game's callers: a sprite of an atlas, named by its sprite name.
// There are no atlases here: a sprite's atlas entry has the widget's own size.
using UnityEngine;

/// <summary>
/// A widget showing one named sprite of an atlas.
/// </summary>
public class UISprite : UIBasicSprite
{
	#region Fields
	/// <summary>
	/// The name of the sprite shown.
	/// </summary>
	public string spriteName;
	#endregion

	#region Methods
	/// <summary>
	/// Gets the atlas entry of the sprite shown.
	/// </summary>
	public UISpriteData GetAtlasSprite()
	{
		return new UISpriteData { name = this.spriteName, width = base.width, height = base.height };
	}
	#endregion
}
