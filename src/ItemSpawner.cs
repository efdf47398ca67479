/*
 * Lays out every item resource on a square grid under this object and fits a scene object named
 * "Plane" beneath it. The side is the ceiling of the square root of the resource count. For
 * example, 10 resources give a 4 by 4 grid, filling indices 0 to 9 at positions (row, 0, column)
 * and leaving six cells empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawner : MonoBehaviour
{
    public void Initialize()
    {
        List<ResourceData> resources = ResourceManager.Instance.GetObjects(EntityObject.ObjectTypes.Item);

        int limit = 0;
        int limitTwo = limit = Mathf.CeilToInt(Mathf.Sqrt(resources.Count));

        for (int column = 0; column < limit; column++)
        {
            for (int row = 0; row < limitTwo; row++)
            {
                int index = limit * column + row;
                if (index < resources.Count)
                {
                    resources[index].GetObject<ItemObject, ItemObjectSettings>().InstantiateObject(gameObject.transform, new Vector3(row, 0, column), 180f, 1, null, false);
                }
            }
        }

        // For a 4 by 4 grid the plane is centred at (1.5, 0, 1.5) and scaled to (0.4, 0, 0.4), and
        // its texture tiles 4 times each way.
        GameObject.Find("Plane").transform.localPosition = new Vector3((limit - 1) * 0.5f, 0, (limitTwo - 1) * 0.5f);
        GameObject.Find("Plane").transform.localScale = new Vector3(limit * 0.1f, 0, limitTwo * 0.1f);
        GameObject.Find("Plane").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(limit, limitTwo);
    }
}
