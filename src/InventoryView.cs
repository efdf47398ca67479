/*
 * Fills a grid with a fixed pool of badges of type T, one for each slot on a page, and can return
 * the first occupied badge.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class InventoryView<T> : PagesView where T : ItemBadge
{
	protected UIGrid grid;

	protected List<T> badges = new List<T>();

	public override void Initialize()
	{
		// Rows scale with screen height before base setup, e.g. 4 rows with original 600 and
		// manual 850: floor(4 / 600 * 850) = 5.
		numberOfRows = Mathf.FloorToInt(numberOfRows / (float)UIManager.Instance.UIRoot.originalHeight * UIManager.Instance.UIRoot.manualHeight);

		base.Initialize();

		grid = transform.FindChild("Grid").GetComponent<UIGrid>();
		
		// The prefab path uses T's type name.
		T itemBadgePrefab = Resources.Load <T>(string.Format("Prefabs/Objects/{0}", typeof(T)));

		while(badges.Count < numberOfObjectsPerPage)
		{
			T badge = InstantiateUIObject<T>(itemBadgePrefab, grid.transform, badges.Count.FormatId(typeof(T).ToString()), delegate(T itemBadge)
			{
				itemBadge.Initialize();
			});

			badges.Add(badge);
			badge.Disable();
		}
	}

	public virtual void RefreshBadge(string id)
	{
	}

	public override GameObject GetBadgeObject()
	{
		ItemBadge badge = badges.Find(delegate(T itemBadge)
		{
			// Takes the first occupied badge in pool order; Find yields null when none is
			// occupied.
			return itemBadge.BadgeState.Equals(ItemBadge.BadgeStates.IsOccupied);
		});

		return badge.Exists() ? badge.gameObject : null;
	}
}
