/*
 * Places copies of one prefab at each configured transform under a new holder object. Build
 * removes any object already at the holder's path and creates the holder. It then makes one copy
 * per entry through an index-keyed scene-object collection. Destroy removes those copies and then
 * the holder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/*------------------------
-----Built-In Classes-----
------------------------*/	
[Serializable]
public class WorldMapObject : RENVEVIAClass
{
	#region Serialized Variables
	[Tooltip("GameObject used for the WorldMapObject")] [HideInInspector] 
	[SerializeField] private GameObject gameObject;
	[HideInInspector] [Tooltip("Number of instances")]
	[SerializeField] private WorldMapTransformSettingsDropDownList instances = new WorldMapTransformSettingsDropDownList();
	#endregion


	#region Non-Serialized Variables
	private Transform objectHolder;
	private SceneObjects<int> sceneObjects = new SceneObjects<int>();
	#endregion


	#region Build Functions
	public void Build(Transform objectHolder, string parentPath)
	{
		// Nothing is built when the prefab is unset or there are no instances, so objectHolder
		// keeps its earlier value.
		if(gameObject.IsNullOrEmpty() || instances.List.IsNullOrEmpty()) { return; }


		string targetPath = string.Format("{0}/{1}", parentPath, gameObject.name);
		
		// BuildInstance parents every copy to objectHolder, so the holder must exist before the
		// loop runs.
		CreateObjectHolder(objectHolder, targetPath);
		
		// Each entry's list index becomes its key in sceneObjects, so entry 0 is stored under key
		// 0.
		for(int i = 0; i < instances.List.Count; i++)
		{ BuildInstance(i, instances.List[i]); }
	}

	public void BuildInstance(int index, WorldMapTransformSettings instance, bool handleTransformSettingsUpdate = false)
	{
		GameObject instanceObject = sceneObjects.CreateObject(index, gameObject, objectHolder, instance.Position, instance.EulerAngles, instance.Scale);
	}

	private void CreateObjectHolder(Transform targetParent, string targetPath)
	{
		GameObject sceneObject = GameObject.Find(targetPath);
		
		if(sceneObject.Exists()) { UnityEngine.Object.DestroyImmediate(sceneObject); }
		
		// The holder is named after the prefab, which is also the last segment of targetPath, so
		// the next Build finds and replaces it.
		objectHolder = new GameObject(gameObject.name).transform;
		objectHolder.parent = targetParent;
		objectHolder.ResetLocal();
	}
	
	public void Destroy()
	{
		sceneObjects.Destroy();
		if(objectHolder.Exists()) { UnityEngine.Object.Destroy(objectHolder.gameObject); }
	}
	#endregion
}
