using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drops oil puddles onto the home road after a rewarded video. PlayerCollider skips them by their
/// "ADSOil" tag.
/// </summary>
public class OilEmitter : MonoBehaviour
{
    public GameObject oilPrefab;                            // puddle tagged "ADSOil"
    public float range = 10f;                               // how far around the emitter they land

    List<GameObject> oils = new List<GameObject>();

    public void EmitOil(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Vector3 pos = transform.position;
            pos.x += Random.Range(-range, range);
            pos.z += Random.Range(-range, range);

            oils.Add(Instantiate(oilPrefab, pos, Quaternion.identity) as GameObject);
        }
    }

    public void DeleteOil()
    {
        for (int i = 0; i < oils.Count; i++)
            Destroy(oils[i]);

        oils.Clear();
    }
}
