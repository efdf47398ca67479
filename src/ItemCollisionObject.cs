/*
 * Gives an item a collider on this object and keeps a reference to the item, exposed through
 * ItemObject. Initialize adds either a MeshCollider that shares the item's mesh or a box collider
 * built from the given center and size. Each call adds another collider.
 */
using UnityEngine;

public class ItemCollisionObject : RENVEVIAMonoBehaviour
{
    private ItemObject itemObject;

    public ItemObject ItemObject
    {
        get { return itemObject; }
    }

    public void Initialize(ItemObject itemObject, ItemCollisionSettings.CollisionTypes collisionType, Vector3 collisionCenter, Vector3 collisionSize)
    {
        this.itemObject = itemObject;

        // Any other collision type adds no collider.
        switch (collisionType)
        {
            case ItemCollisionSettings.CollisionTypes.MeshCollider:
                {
                    MeshFilter meshFilter = itemObject.GetComponent<MeshFilter>();
                    // Falls back to the box when the item has no MeshFilter or the filter has no
                    // mesh.
                    if (meshFilter.Exists() && meshFilter.sharedMesh.Exists())
                    {
                        MeshCollider meshCollider = gameObject.AddComponent<MeshCollider>();
                        meshCollider.sharedMesh = meshFilter.sharedMesh;
                    }
                    else
                    {
                        CreateBoxCollider(collisionCenter, collisionSize);
                    }
                }
                break;
            case ItemCollisionSettings.CollisionTypes.BoxCollider:
                {
                    CreateBoxCollider(collisionCenter, collisionSize);
                }
                break;
        }
    }

    private void CreateBoxCollider(Vector3 collisionCenter, Vector3 collisionSize)
    {
        BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
        boxCollider.center = collisionCenter;
        boxCollider.size = collisionSize;
        // Box colliders are triggers, while mesh colliders keep Unity's default non-trigger
        // setting.
        boxCollider.isTrigger = true;
    }
}
