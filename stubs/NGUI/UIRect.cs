// Stand-in for NGUI's UIRect (the base of NGUI's widgets), written from the game's callers:
// only the transparency the game sets on its widgets.
using UnityEngine;

/// <summary>
/// Base of the NGUI rectangles: something on screen with a transparency.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
	#region Properties
	/// <summary>
	/// Gets or sets the transparency, from 0 (invisible) to 1 (opaque).
	/// </summary>
	public abstract float alpha { get; set; }
	#endregion
}
