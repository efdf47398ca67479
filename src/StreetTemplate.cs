/// <summary>
/// Street layout asset that builds itself for a theme only when one of its theme entries matches
/// that theme. It first destroys the active template passed by reference and makes itself active.
/// It then builds its plot templates and the theme's floorplan into one shared SceneObjects set,
/// and Destroy clears that set and the active theme. Without a matching theme, nothing changes.
/// </summary>
public class StreetTemplate : Template
{
	StreetTemplateTheme activeTheme;
	[UnityEngine.HideInInspector][UnityEngine.SerializeField] StreetTemplateThemeDropDownList streetTemplateThemes = new StreetTemplateThemeDropDownList();
	[UnityEngine.SerializeField][UnityEngine.HideInInspector] PlotTemplateDropDownList plotTemplates = new PlotTemplateDropDownList();
	[UnityEngine.SerializeField][UnityEngine.HideInInspector] StructurePlotTemplateDropDownList structurePlotTemplates = new StructurePlotTemplateDropDownList();
	SceneObjects<string> sceneObjects = new SceneObjects<string>();



	/////////////
	// OPERATORS
	public void Build(ThemeEvent.Themes theme, UnityEngine.Transform objectHolder, ref StreetTemplate activeTemplate)
	{
		StreetTemplateTheme streetTemplateTheme = streetTemplateThemes.List.Find(t => t.Theme.Equals(theme));
		if(streetTemplateTheme.Exists())
		{
			if(activeTemplate.Exists())
				activeTemplate.Destroy();
			activeTemplate = this;

			activeTheme = streetTemplateTheme;
			plotTemplates.Build(theme, id, sceneObjects, objectHolder);
			streetTemplateTheme.Build(sceneObjects, objectHolder);
		}
	}

	public void Destroy()
	{
		sceneObjects.Destroy();
		activeTheme.Destroy();
	}
}
