/*
 * Base for a grid split into pages: holds rows, columns, page count and a colour filter, plus
 * empty hooks that subclasses override to show a page or refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class PagesView : UIObject
{
	protected int numberOfPages;

	[SerializeField]
	[Tooltip("Number of rows")]
	protected int numberOfRows = 4;

	[SerializeField]
	[Tooltip("Number of columns")]
	protected int numberOfColumns = 7;

	protected List<ItemColorSettings.ColorTypes> activeColors = new List<ItemColorSettings.ColorTypes>();

	public int NumberOfRows
	{
		get
		{
			return numberOfRows;
		}
	}

	protected int numberOfObjectsPerPage
	{
		get
		{
			// The default 4 x 7 gives 28 slots per page.
			return numberOfRows * numberOfColumns;
		}
	}

	public int NumberOfPages
	{
		get
		{
			return numberOfPages;
		}
	}

	public List<ItemColorSettings.ColorTypes> ActiveColors
	{
		set
		{
			// Copies into the view's own list, so later changes to the caller's list don't reach
			// it.
			activeColors.Clear();
			activeColors.AddRange(value);
		}
	}

	public virtual void HandleSelectedPage(int selectedPage)
	{
	}

	public virtual void Refresh(int selectedPage)
	{

	}

	public virtual GameObject GetBadgeObject()
	{
		return null;
	}
}
