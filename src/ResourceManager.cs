/*
 * Looks up resource data by object type and id. During play, Initialize moves the serialized
 * collections into a dictionary keyed by object type, initializes each one and clears the
 * serialized list. Outside play mode, lookups search that list directly. The generic GetObject
 * overloads resolve the ResourceData first and return null when none exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager : RENVEVIAManagerInstance<ResourceManager>
{
	#region Public Fields
	[SerializeField]
	[Tooltip("Resource collection data")]
	[HideInInspector]
	private ResourceCollectionDataDropDownList resourceCollectionData = new ResourceCollectionDataDropDownList();
	#endregion

	#region Private Fields
	private int numberOfSynchronizableObjects;

	private Dictionary<EntityObject.ObjectTypes, ResourceCollectionData> resourceCollections = new Dictionary<EntityObject.ObjectTypes, ResourceCollectionData>();
	#endregion

	#region Unity Overrides
	public override void Initialize()
	{
		base.Initialize();
		foreach (ResourceCollectionData resourceCollection in resourceCollectionData.List)
		{
			// Two collections with the same ObjectType make Add throw.
			resourceCollections.Add(resourceCollection.ObjectType, resourceCollection);
			resourceCollection.Initialize();
		}
		// Once the list is cleared, only the dictionary path can answer, which is why lookups
		// branch on Application.isPlaying.
		resourceCollectionData.Clear();
	}
	#endregion

	#region Public Methods
	public List<ResourceData> GetObjects(EntityObject.ObjectTypes objectType)
	{
		if (Application.isPlaying)
		{
			// An object type with no collection yields null instead of throwing.
			return !resourceCollections.ContainsKey(objectType) ? null : resourceCollections[objectType].GetObjects();
		}
		else
		{
			return resourceCollectionData.List.Find(d => d.ObjectType.Equals(objectType)).GetObjects();
		}
	}

	public ResourceData GetObject(EntityObject.ObjectTypes objectType, string id)
	{
		if (Application.isPlaying)
		{
			return !resourceCollections.ContainsKey(objectType) ? null : resourceCollections[objectType].GetObject(id);
		}
		else
		{
			return resourceCollectionData.List.Find(d => d.ObjectType.Equals(objectType)).GetObject(id);
		}
	}

	/// <summary>
	/// The optional isMatch predicate is passed on to the resource data to choose among its
	/// settings.
	/// </summary>
	public T1 GetObject<T1, T2>(EntityObject.ObjectTypes objectType, string id, Predicate<T2> isMatch = null) where T1 : EntityObject where T2 : EntityObjectSettings
	{
		ResourceData resourceData = GetObject(objectType, id);
		return resourceData.Exists() ? resourceData.GetObject<T1, T2>(isMatch) : null;
	}

	public T2 GetObject<T2>(EntityObject.ObjectTypes objectType, string id, Predicate<T2> isMatch = null) where T2 : EntityObjectSettings
	{
		ResourceData resourceData = GetObject(objectType, id);
		return resourceData.Exists() ? resourceData.GetObject<T2>(isMatch) : null;
	}
	#endregion
}
