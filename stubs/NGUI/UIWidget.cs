// Stand-in for NGUI's UIWidget, written from the game's callers: a rectangle of a size in UI pixels,
// with a colour and a drawing depth.
using UnityEngine;

/// <summary>
/// A rectangle on the UI: its size in UI pixels, its colour and its drawing depth.
/// </summary>
public class UIWidget : UIRect
{
	#region Fields
	/// <summary>
	/// The tint of the widget; its alpha is the widget's transparency.
	/// </summary>
	public Color color = Color.white;

	/// <summary>
	/// The width in UI pixels.
	/// </summary>
	public int width = 100;

	/// <summary>
	/// The height in UI pixels.
	/// </summary>
	public int height = 100;

	/// <summary>
	/// The drawing order: higher depths are drawn on top.
	/// </summary>
	public int depth;
	#endregion

	#region Properties
	/// <summary>
	/// Gets or sets the transparency (the alpha of the colour).
	/// </summary>
	public override float alpha
	{
		get { return this.color.a; }
		set { this.color.a = value; }
	}
	#endregion

	#region Methods
	/// <summary>
	/// Sets the width and the height at once.
	/// </summary>
	public void SetDimensions(int w, int h)
	{
		this.width = w;
		this.height = h;
	}

	/// <summary>
	/// Snaps the widget onto whole UI pixels.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 position = base.transform.localPosition;
		base.transform.localPosition = new Vector3(Mathf.Round(position.x), Mathf.Round(position.y), position.z);
	}
	#endregion
}
