using UnityEngine;

/// <summary>
/// Follows the player's car, keeping the offset the camera had when the target was set.
/// </summary>
public class CameraBehavior : MonoBehaviour
{
    Transform target;
    Vector3 lastPos;

    public void SetTarget(Transform t)
    {
        target = t;
        lastPos = t.position;
    }

    void LateUpdate()
    {
        if (target == null) return;

        // Moves by the target's own move, so a shake on top of it is kept.
        transform.position = transform.position + (target.position - lastPos);
        lastPos = target.position;
    }
}
