/*
 * Holds the resources of one object type: a serialized list edited in the inspector, plus an
 * id-keyed dictionary that Initialize fills from it. In play mode the list is cleared after the
 * transfer. The getters therefore read the dictionary while playing and the list otherwise, so
 * Initialize must run before they are used in play mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ResourceCollectionData : RENVEVIAClass
{
    [Tooltip("Object type of the resource collection")]
    [SerializeField]
    [HideInInspector]
    private EntityObject.ObjectTypes objectType;

    [Tooltip("Collection objects of the resource collection")]
    [SerializeField]
    [HideInInspector]
    private List<ResourceData> resourceData = new List<ResourceData>();

    [NonSerialized]
    private Dictionary<String, ResourceData> resources = new Dictionary<string, ResourceData>();

    [NonSerialized]
    private Dictionary<String, ResourceData> synchronizableResources = new Dictionary<String, ResourceData>();

    #region Properties
    public EntityObject.ObjectTypes ObjectType
    {
        get { return objectType; }
    }

    public Dictionary<String, ResourceData> SynchronizableResources
    {
        get { return synchronizableResources; }
    }
    #endregion

    #region Initialize
    public override void Initialize()
    {
        base.Initialize();
        TransferObjects();
    }

    private void TransferObjects()
    {
        foreach (ResourceData resource in resourceData)
        {
            TransferObject(resource);
        }

        // Clearing only in play mode keeps the serialized list intact for use in edit mode.
        if (Application.isPlaying)
        {
            resourceData.Clear();
        }
    }

    private void TransferObject(ResourceData resource)
    {
        // Dictionary.Add throws on a duplicate id, which stops the transfer with later resources
        // missing and the list not cleared.
        resources.Add(resource.Id, resource);
    }
    #endregion

    #region Getter
    public List<ResourceData> GetObjects()
    {
        // Returns a fresh list each time, so changes to it do not affect the collection.
        return (Application.isPlaying) ? new List<ResourceData>(resources.Values) : new List<ResourceData>(resourceData);
    }

    public ResourceData GetObject(String id)
    {
        // In edit mode a linear search by id returns null when nothing matches.
        return (Application.isPlaying) ? resources.Get(id) : resourceData.Find(r => r.Id.Equals(id));
    }
    #endregion
}
