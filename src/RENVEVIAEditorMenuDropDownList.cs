using System;

/// <summary>
/// The assets a build profile lists in the editor's menu; initialized with the profile.
/// </summary>
[Serializable]
public class RENVEVIAEditorMenuDropDownList : RENVEVIASelectionDropDownList<RENVEVIAScriptableObject> {

	#region Methods
	/// <summary>
	/// Initializes a new instance of the <see cref="RENVEVIAEditorMenuDropDownList"/> class.
	/// </summary>
	public RENVEVIAEditorMenuDropDownList() : base(false) { }
	#endregion
}
