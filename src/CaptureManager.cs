using UnityEngine;

/// <summary>
/// Asks the player to rate the game.
/// </summary>
public class CaptureManager : MonoBehaviour
{
    public string storeURL;                                 // store page of the game

    public void RateDialogPopUp()
    {
        AndroidDialog dialog = AndroidDialog.Create("RATE US", "Do you like the game? Please rate it!");
        dialog.ActionComplete += OnRateClose;
    }

    // YES opens the store page and is remembered, so PlayManager does not ask again.
    void OnRateClose(AndroidDialogResult result)
    {
        if (result == AndroidDialogResult.YES)
        {
            Application.OpenURL(storeURL);
            PlayerPrefs.SetInt("Rated", 1);
        }
    }
}
