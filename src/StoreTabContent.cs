/*
 * Base for store tab panels: a UIObject with an empty, overridable UpdateContent hook.
 */
using UnityEngine;

public class StoreTabContent : UIObject
{
	#region Public Methods

	public virtual void UpdateContent()
	{
	}

	#endregion
}
