/*
 * Resets a reused object each time it is enabled by turning its box collider back on, making its
 * rigidbody kinematic and clearing its rotation.
 */
using UnityEngine;

public class InitScript : MonoBehaviour
{
    Rigidbody rigidbody;
    BoxCollider boxCollider;

    /// <summary>
    /// Components are looked up once here; any that are absent stay null and are skipped in
    /// OnEnable.
    /// </summary>
    void Awake()
    {
        if (GetComponent<Rigidbody>())
            rigidbody = GetComponent<Rigidbody>();

        if (GetComponent<BoxCollider>())
            boxCollider = GetComponent<BoxCollider>();
    }

    void OnEnable()
    {
        if (boxCollider)
            boxCollider.enabled = true;

        if (rigidbody)
            rigidbody.isKinematic = true;

        transform.rotation = Quaternion.identity;
    }
}
