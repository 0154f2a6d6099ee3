using UnityEngine;

/// <summary>
/// Moves its button between its hidden and shown place, one way a call.
/// </summary>
public class ButtonSlider : MonoBehaviour
{
    public Vector3 hidePos;
    public Vector3 showPos;

    public bool isShown;

    public void Slide()
    {
        isShown = !isShown;

        transform.localPosition = isShown ? showPos : hidePos;
    }
}
