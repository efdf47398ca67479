/*
 * Base for sidebar tabs split into pages. It keeps the selected page index, wraps it when stepping
 * past either end, and after each selection updates the page indicators and shows or hides the
 * previous and next buttons. Subclasses supply the page counts and can override the Handle hooks.
 */
using UnityEngine;

public class PagesTab : SidebarTab
{
	[Tooltip("Are the pages looping")]
	[SerializeField]
	protected bool loopPages;

	protected int numberOfPages;
	protected int maxNumberOfPages;

	protected int selectedPage;

	protected GameObject previousPageButton;
	protected GameObject nextPageButton;

	protected PageIndicators pageIndicators;

	protected virtual int numberOfActivePages
	{
		get
		{
			return 0;
		}
	}

	protected virtual int selectedPageIndicator
	{
		get
		{
			return selectedPage;
		}
	}

	protected virtual int numberOfAvailablePages
	{
		get
		{
			return numberOfPages;
		}
	}

	protected virtual Color pageIndicatorColor
	{
		get
		{
			return new Color();
		}
	}

	public override void Initialize()
	{
		base.Initialize();

		pageIndicators.Initialize(numberOfActivePages);
	}

	public virtual void NextPage()
	{
		selectedPage++;

		// With 3 pages, stepping from index 2 to 3 wraps to 0.
		if(selectedPage >= numberOfAvailablePages)
		{
			selectedPage = 0;
		}

		HandleNextPage();
	}

	protected virtual void HandleNextPage()
	{
		SetPageSelected(selectedPage);
	}

	public virtual void PreviousPage()
	{
		selectedPage--;

		if(selectedPage.IsNegative())
		{
			// Stepping back from page 0 wraps to the last page.
			selectedPage = numberOfPages - 1;
		}

		HandlePreviousPage();
	}

	protected virtual void HandlePreviousPage()
	{
		SetPageSelected(selectedPage);
	}

	public virtual void SetPageSelected(int selectedPage)
	{
		this.selectedPage = selectedPage;
		pageIndicators.UpdateIndicators(selectedPageIndicator, numberOfActivePages, pageIndicatorColor);

		UpdateNavigationButtons();
	}

	protected virtual void UpdateNavigationButtons()
	{
		// With loopPages both buttons stay visible; otherwise, with 3 active pages, previous hides
		// on index 0 and next hides on index 2.
		previousPageButton.SetActive(loopPages || selectedPageIndicator.IsPositive());
		nextPageButton.SetActive(loopPages || selectedPageIndicator < numberOfActivePages - 1);
	}
}
