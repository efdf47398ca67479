/*
 * Per-theme street setup: a theme value, which also serves as its label, a floorplan prefab and
 * street map settings. Build instantiates the floorplan under the holder, keyed "Floorplan" in the
 * caller's SceneObjects set. Destroy does nothing, because that object lives in the caller's set,
 * which StreetTemplate clears.
 */
using System;
using UnityEngine;

[Serializable]
public class StreetTemplateTheme : RENVEVIAClass
{
	[SerializeField][HideInInspector] ThemeEvent.Themes theme;
	[SerializeField][HideInInspector] GameObject floorplanObject;
	[SerializeField][HideInInspector] StreetMapTemplate streetMapTemplate = new StreetMapTemplate();

	public ThemeEvent.Themes Theme
	{
		get
		{
			return theme;
		}
	}

	public override string Label
	{
		get
		{
			return theme.ToString();
		}
	}

	public void Build(SceneObjects<string> sceneObjects, Transform objectHolder)
	{
		sceneObjects.CreateObject("Floorplan", floorplanObject, objectHolder);
	}

	public void Destroy()
	{
	}
}
