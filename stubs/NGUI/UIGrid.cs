// Stand-in for NGUI's UIGrid, written from the game's callers: lays its active children out in cells
// of a fixed size, row by row (or column by column), on Start, on Reposition() and after repositionNow.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its active children out in cells of a fixed size, starting at its own origin and going right and down.
/// </summary>
public class UIGrid : MonoBehaviour
{
	#region Fields
	/// <summary>
	/// Whether the cells are filled row by row (Horizontal) or column by column (Vertical).
	/// </summary>
	public Arrangement arrangement = Arrangement.Horizontal;

	/// <summary>
	/// The number of cells in a row (Horizontal) or column (Vertical); 0 means no limit.
	/// </summary>
	public int maxPerLine;

	/// <summary>
	/// The width of a cell.
	/// </summary>
	public float cellWidth = 200f;

	/// <summary>
	/// The height of a cell.
	/// </summary>
	public float cellHeight = 200f;

	/// <summary>
	/// Called after every layout.
	/// </summary>
	public OnReposition onReposition;

	private bool reposition;
	#endregion

	#region Properties
	/// <summary>
	/// Sets that the children are laid out again on the next update.
	/// </summary>
	public bool repositionNow
	{
		set
		{
			if (value)
			{
				this.reposition = true;
			}
		}
	}
	#endregion

	#region Methods
	private void Start()
	{
		this.Reposition();
	}

	private void Update()
	{
		if (this.reposition)
		{
			this.Reposition();
		}
	}

	/// <summary>
	/// Lays the active children out now, in their order under the grid.
	/// </summary>
	public void Reposition()
	{
		this.reposition = false;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < base.transform.childCount; i++)
		{
			Transform child = base.transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				children.Add(child);
			}
		}

		int x = 0;
		int y = 0;
		foreach (Transform child in children)
		{
			float z = child.localPosition.z;
			child.localPosition = this.arrangement == Arrangement.Horizontal ? new Vector3(this.cellWidth * x, -this.cellHeight * y, z) : new Vector3(this.cellWidth * y, -this.cellHeight * x, z);
			if (++x >= this.maxPerLine && this.maxPerLine > 0)
			{
				x = 0;
				y++;
			}
		}

		if (this.onReposition != null)
		{
			this.onReposition();
		}
	}
	#endregion

	#region Nested Classes and Enums
	/// <summary>
	/// Called after the grid has laid its children out.
	/// </summary>
	public delegate void OnReposition();

	/// <summary>
	/// The direction in which the cells are filled.
	/// </summary>
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}
	#endregion
}
