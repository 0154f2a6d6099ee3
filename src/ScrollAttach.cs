/*
 * Adds this transform to the given scroll system's scenery list whenever enabled.
 */
using UnityEngine;

public class ScrollAttach : MonoBehaviour {

    public ScrollSystem scrollSystem;

    void OnEnable()
    {
        scrollSystem.AddList(transform);
    }
}
