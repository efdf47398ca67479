// Stand-in for NGUI's UITable, written from the game's callers: lays its active children out in rows and
// columns sized by the widgets each child holds, with padding around every cell, on Start, on Reposition()
// and after repositionNow.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its active children out in a table whose cells fit the widgets of each child, going right and down.
/// </summary>
public class UITable : MonoBehaviour
{
	#region Fields
	/// <summary>
	/// The number of columns; 0 puts every child in one row.
	/// </summary>
	public int columns;

	/// <summary>
	/// The space left on each side of every cell.
	/// </summary>
	public Vector2 padding = Vector2.zero;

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
	/// Lays the active children out now, in their order under the table.
	/// </summary>
	public void Reposition()
	{
		this.reposition = false;
		List<Transform> children = new List<Transform>();
		List<Bounds> bounds = new List<Bounds>();
		for (int i = 0; i < base.transform.childCount; i++)
		{
			Transform child = base.transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				children.Add(child);
				bounds.Add(UITable.GetWidgetBounds(child));
			}
		}

		int columnCount = this.columns > 0 ? Mathf.Min(this.columns, children.Count) : children.Count;
		int rowCount = columnCount > 0 ? (children.Count + columnCount - 1) / columnCount : 0;
		float[] columnWidths = new float[columnCount];
		float[] rowHeights = new float[rowCount];
		for (int i = 0; i < children.Count; i++)
		{
			columnWidths[i % columnCount] = Mathf.Max(columnWidths[i % columnCount], bounds[i].size.x);
			rowHeights[i / columnCount] = Mathf.Max(rowHeights[i / columnCount], bounds[i].size.y);
		}

		float yOffset = 0f;
		for (int row = 0; row < rowCount; row++)
		{
			float xOffset = 0f;
			for (int column = 0; column < columnCount && row * columnCount + column < children.Count; column++)
			{
				int i = row * columnCount + column;
				float z = children[i].localPosition.z;
				children[i].localPosition = new Vector3(xOffset + this.padding.x - bounds[i].min.x, -(yOffset + this.padding.y) - bounds[i].max.y, z);
				xOffset += columnWidths[column] + this.padding.x * 2f;
			}
			yOffset += rowHeights[row] + this.padding.y * 2f;
		}
	}

	/// <summary>
	/// Gets the rectangle, in the child's own space, that the active widgets under the child cover.
	/// </summary>
	private static Bounds GetWidgetBounds(Transform child)
	{
		Bounds bounds = new Bounds();
		bool first = true;
		foreach (UIWidget widget in child.gameObject.GetComponentsInChildren<UIWidget>(false))
		{
			Vector3 center = child.InverseTransformPoint(widget.transform.position);
			Vector3 scale = widget.transform.lossyScale;
			Vector3 childScale = child.lossyScale;
			Vector3 size = new Vector3(widget.width * scale.x / childScale.x, widget.height * scale.y / childScale.y, 0f);
			Bounds widgetBounds = new Bounds(new Vector3(center.x, center.y, 0f), size);
			if (first)
			{
				bounds = widgetBounds;
				first = false;
			}
			else
			{
				bounds.Encapsulate(widgetBounds.min);
				bounds.Encapsulate(widgetBounds.max);
			}
		}
		return bounds;
	}
	#endregion
}
