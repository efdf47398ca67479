// Stand-in for NGUI's UIBasicSprite, written from the game's callers: the fill amount of a filled sprite.
using UnityEngine;

/// <summary>
/// A widget drawn from an image, which may be drawn only partly filled.
/// </summary>
public class UIBasicSprite : UIWidget
{
	#region Fields
	[SerializeField] private float mFillAmount = 1f;
	#endregion

	#region Properties
	/// <summary>
	/// Gets or sets how much of the sprite is drawn, from 0 to 1.
	/// </summary>
	public float fillAmount
	{
		get { return this.mFillAmount; }
		set { this.mFillAmount = Mathf.Clamp01(value); }
	}
	#endregion
}
