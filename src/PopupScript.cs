using UnityEngine;

/// <summary>
/// The start popup, shown once the opening fade is over.
/// </summary>
public class PopupScript : MonoBehaviour
{
    public void ShowPopup()
    {
        gameObject.SetActive(true);
    }
}
