/*
 * Keeps spawned scene objects in a dictionary under caller-chosen keys of type T, so they can
 * later be given materials or destroyed by key. CreateObject clones a source object through
 * RENVEVIATools with a "[SceneObject]"-prefixed name and registers the clone. SetMaterial,
 * DestroyObject and Destroy look it up again by that key. Destruction uses DestroyImmediate, which
 * also works in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneObjects<T>
{
    private Dictionary<T, GameObject> objects = new Dictionary<T, GameObject>();

    #region Properties
    public Dictionary<T, GameObject> Objects
    {
        get { return objects; }
    }
    #endregion

    public GameObject CreateObject(T id, GameObject gameObject, Transform objectHolder, Vector3 position = default(Vector3), float angle = 0, float scaleFactor = 1)
    {
        // Rotates the new object about the Y axis only.
        return CreateObject(id, gameObject, objectHolder, position, new Vector3(0, angle, 0), scaleFactor);
    }

    public GameObject CreateObject(T id, GameObject gameObject, Transform objectHolder, Vector3 position, Vector3 eulerAngles, float scaleFactor)
    {
        GameObject newObject = RENVEVIATools.InstantiateGameObject(gameObject, objectHolder, position, eulerAngles, scaleFactor, string.Format("[SceneObject] {0}", gameObject.name));
        // Dictionary.Add throws on a key already present after the clone has been created, which
        // leaves that clone unregistered.
        objects.Add(id, newObject);
        return newObject;
    }

    public void SetMaterial(T id, string childName, TemplateMaterialObject[] materialObjects, params Material[] materials)
    {
        // Does nothing when the key, the named child or its MeshRenderer is missing.
        if (objects.ContainsKey(id))
        {
            Transform child = objects[id].transform.FindChild(childName);
            if (child.Exists())
            {
                MeshRenderer meshRenderer = child.GetComponent<MeshRenderer>();
                if (meshRenderer.Exists())
                {
                    RENVEVIATools.SetDefaultMeshRendererSettings(meshRenderer);
                    // The given materials replace the shared ones first. The renderer's materials
                    // array is read afterwards, so each material object receives the per-renderer
                    // copy at the same index, and materialObjects must not be longer than that
                    // array.
                    meshRenderer.sharedMaterials = materials;
                    if (materialObjects.IsNullOrEmpty())
                    {
                        return;
                    }
                    Material[] objectMaterials = meshRenderer.materials;
                    for (int index = 0; index < materialObjects.Length; ++index)
                    {
                        materialObjects[index].Initialize(objectMaterials[index]);
                    }
                }
            }
        }
    }

    public void DestroyObject(T id)
    {
        if (objects.ContainsKey(id))
        {
            if (objects[id].Exists())
            {
                GameObject.DestroyImmediate(objects[id]);
            }
            // The entry is removed even when its object was already destroyed elsewhere.
            objects.Remove(id);
        }
    }

    public void Destroy()
    {
        foreach (KeyValuePair<T, GameObject> pair in objects)
        {
            if (pair.Value.Exists())
            {
                GameObject.DestroyImmediate(pair.Value);
            }
        }
        // Every key is cleared after its object is destroyed, so the ids can be reused.
        objects.Clear();
    }
}
