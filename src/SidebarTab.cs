/*
 * Base sidebar tab: sets up, then hides itself; Refresh, Reset and Close do nothing.
 */
using UnityEngine;

public class SidebarTab : UIObject
{
	public virtual void Initialize(int sidebarWidth)
	{
		base.Initialize();

		Disable();
	}

	public virtual void Refresh()
	{
	}

	public virtual void Reset()
	{
	}
	
	public virtual void Close()
	{
	}
}
