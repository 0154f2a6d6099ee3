using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out copies of prefabs by slot and takes them back. Prefab names begin with their
/// two-digit slot, which ReturnObject reads.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public static ObjectPool current;

    public GameObject[] prefabs;

    List<GameObject>[] pooled;                              // objects back in the pool, by slot

    void Awake()
    {
        current = this;

        pooled = new List<GameObject>[prefabs.Length];
        for (int i = 0; i < pooled.Length; i++)
            pooled[i] = new List<GameObject>();
    }

    /// <summary>
    /// An inactive copy of prefabs[index]: one that came back to the pool if there is one, else a
    /// new one.
    /// </summary>
    public GameObject GetObject(int index)
    {
        GameObject obj;

        if (pooled[index].Count > 0)
        {
            obj = pooled[index][0];
            pooled[index].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(prefabs[index], Vector3.zero, Quaternion.identity) as GameObject;
            obj.SetActive(false);
        }

        return obj;
    }

    public void PoolObject(GameObject obj, int index)
    {
        obj.SetActive(false);
        obj.transform.parent = transform;

        pooled[index].Add(obj);
    }
}
