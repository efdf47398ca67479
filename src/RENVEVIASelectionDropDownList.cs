using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A serialized list of entries that the inspector shows as a drop-down list of selectable entries.
/// </summary>
[Serializable]
public class RENVEVIASelectionDropDownList<T> {

	#region Fields
	[SerializeField] protected List<T> list = new List<T>();
	#endregion

	#region Properties
	/// <summary>
	/// The entries.
	/// </summary>
	public List<T> List { get { return list; } }
	/// <summary>
	/// Number of entries.
	/// </summary>
	public int Count { get { return list.Count; } }
	#endregion

	#region Methods
	/// <summary>
	/// Initializes a new instance of the <see cref="RENVEVIASelectionDropDownList{T}"/> class.
	/// </summary>
	/// <param name="uniqueEntries">Editor only: the list holds one entry for each value of its entries' type enum (currencies, rarities, themes, languages, ...), each value once.</param>
	public RENVEVIASelectionDropDownList(bool uniqueEntries) {
	}
	/// <summary>
	/// Removes all entries.
	/// </summary>
	public void Clear() {
		list.Clear();
	}
	#endregion
}
