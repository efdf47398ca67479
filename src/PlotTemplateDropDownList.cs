/*
 * Editable list of plot templates that builds all of them for one theme. Build gathers every plot
 * resource whose settings match the theme and template id. It then hands that shared candidate
 * list to each PlotTemplate, which picks its own match by size and type.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlotTemplateDropDownList : RENVEVIASelectionDropDownList<PlotTemplate>
{
	public PlotTemplateDropDownList () : base(false) {}

	public void Build(ThemeEvent.Themes theme, string templateId, SceneObjects<string> sceneObjects, Transform objectHolder)
	{
		List<PlotObject> plotObjects = new List<PlotObject>();
		foreach(ResourceData objectData in RENVEVIAManagerInstance<ResourceManager>.Instance.GetObjects(EntityObject.ObjectTypes.Plot))
		{
			PlotObject plotObject = objectData.GetObject<PlotObject, PlotObjectSettings>(p => p.IsMatch(theme, templateId));
			if(plotObject.IsNullOrEmpty())
				continue;
			plotObjects.Add(plotObject);
		}

		foreach(PlotTemplate plotTemplate in list)
			plotTemplate.Build(plotObjects, sceneObjects, objectHolder);
	}
}
