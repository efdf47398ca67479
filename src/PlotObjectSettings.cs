/*
 * Settings for a plot resource: its type, its width and length, and the template ids it can be
 * used with, plus the checks used to match a plot.
 */
using System;
using UnityEngine;

public class PlotObjectSettings : EntityObjectSettings
{
	#region Public Enums
	public enum PlotTypes
	{
		Default, NoPlotGround
	}
	#endregion

	#region Private Fields
	[Tooltip("Type of the plot")]
	[SerializeField, HideInInspector]
	private PlotTypes plotType = default(PlotTypes);

	[Tooltip("Applicable templates by identifier, e.g. STREET_TEMPLATE_COUNTRYSIDE")]
	[SerializeField, HideInInspector]
	private string[] applicableTemplates = new string[1];

	[SerializeField, HideInInspector]
	[Tooltip("Width and length of the plot")]
	protected int[] plotSize = { 5, 5 };

	#endregion

	#region Public Methods
	public bool IsMatch(ThemeEvent.Themes theme, string templateId)
	{
		// Matches only when the inherited theme check passes and the template id is listed.
		return IsMatch(theme) && IsApplicable(templateId);
	}

	/// <summary>
	/// Compares width and length element by element, plus the type; for example, {5, 5} with
	/// Default matches the default settings.
	/// </summary>
	public bool IsMatch(int[] plotSize, PlotTypes plotType)
	{
		return this.plotSize[0].Equals(plotSize[0]) && this.plotSize[1].Equals(plotSize[1]) && this.plotType.Equals(plotType);
	}

	/// <summary>
	/// Linear scan using exact, case-sensitive string equality.
	/// </summary>
	public bool IsApplicable(string templateId)
	{
		foreach (string templateName in applicableTemplates)
		{
			if (templateName.Equals(templateId))
			{
				return true;
			}
		}
		return false;
	}
	#endregion
}
