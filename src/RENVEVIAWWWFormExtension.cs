using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extensions of WWWForm.
/// </summary>
public static class RENVEVIAWWWFormExtension {

	#region Methods
	/// <summary>
	/// Adds every parameter to the form as a field and returns the form.
	/// </summary>
	public static WWWForm Create(this WWWForm form, Dictionary<string, object> parameters) {
		foreach (KeyValuePair<string, object> parameter in parameters) {
			form.AddField(parameter.Key, parameter.Value.ToString());
		}
		return form;
	}
	#endregion
}
