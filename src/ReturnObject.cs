/*
 * Sends objects entering this trigger back to ObjectPool, taking the pool index from the first two
 * characters of their name.
 */
using UnityEngine;

public class ReturnObject : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        int index;
        if (int.TryParse(other.gameObject.name.Substring(0, 2), out index))
            ObjectPool.current.PoolObject(other.gameObject, index);
    }
}
