/*
 * Serializable placement record for one plot: a plot type, an id, a size and a position with an
 * angle. Build narrows the candidate plot objects to those whose settings match its size and type,
 * and picks one at random. It instantiates that object at its position under the holder,
 * registered under its id, then initializes it with the chosen object's settings. With no match,
 * nothing is created.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlotTemplate : RENVEVIAClass
{
	[UnityEngine.Tooltip("Type of the plot")][UnityEngine.SerializeField][UnityEngine.HideInInspector] protected PlotObjectSettings.PlotTypes type;
	[UnityEngine.Tooltip("Identifier of the object")][UnityEngine.SerializeField][UnityEngine.HideInInspector] protected string id = string.Empty;
	[UnityEngine.Tooltip("Position of the object")][UnityEngine.SerializeField][UnityEngine.HideInInspector] protected TemplateObjectSettings objectSettings = new TemplateObjectSettings();
	[UnityEngine.Tooltip("Width and length of the plot")][UnityEngine.SerializeField][UnityEngine.HideInInspector] protected int[] size = new int[] { 5, 5 };

	public void Build(List<PlotObject> plotObjects, SceneObjects<string> sceneObjects, UnityEngine.Transform objectHolder)
	{
		// FindAll returns a new list, so the caller's candidate list is left unchanged.
		plotObjects = plotObjects.FindAll(o => ((PlotObjectSettings)o.ObjectSettings).IsMatch(size, type));
		if(plotObjects.IsFilled())
		{
			PlotObject originalObject = plotObjects.RandomEntry();
			PlotObject plotObject = sceneObjects.CreateObject(id, originalObject.gameObject, objectHolder, objectSettings.VectorPosition, objectSettings.Angle).GetComponent<PlotObject>();
			plotObject.Initialize(originalObject.ObjectSettings);
		}
	}
}
