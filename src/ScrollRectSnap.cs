using UnityEngine;

/// <summary>
/// Sits on the car list's content. Each car slot is 240 units wide, as CharSelector.FindCharacter
/// reads it.
/// </summary>
public class ScrollRectSnap : MonoBehaviour
{
    /// <summary>
    /// Puts the last played car ("lastCarNum", 0 when missing) in the middle of the list and
    /// returns its number.
    /// </summary>
    public int SetLastCar()
    {
        int n = PlayerPrefs.GetInt("lastCarNum");

        // The inverse of FindCharacter: car n sits at x = -480 - 240n.
        Vector3 pos = transform.localPosition;
        pos.x = -480f - 240f * n;
        transform.localPosition = pos;

        return n;
    }
}
