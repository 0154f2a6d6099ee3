/*
 * Lets the rigidbody two levels up simulate physics only while this object's renderer is seen by a
 * camera, and makes it kinematic otherwise.
 */
using UnityEngine;

public class RigidbodyAttach : MonoBehaviour
{
    Rigidbody rigidbody;

    void Start ()
    {
        rigidbody = transform.parent.parent.GetComponent<Rigidbody>();
    }
    
    void OnBecameVisible()
    {
        rigidbody.isKinematic = false;
    }

    void OnBecameInvisible()
    {
        rigidbody.isKinematic = true;
    }
}
