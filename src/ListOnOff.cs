using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One car in the shop list: owned or locked, with its heart bar.
/// </summary>
public class ListOnOff : MonoBehaviour
{
    public GameObject onImage;                              // shown when owned
    public GameObject offImage;                             // shown when locked
    public Image heartImage;

    public void imageOn()
    {
        onImage.SetActive(true);
        offImage.SetActive(false);
    }

    public void imageOff()
    {
        onImage.SetActive(false);
        offImage.SetActive(true);
    }

    public void SetHeart(int hearts, Sprite sprite)
    {
        heartImage.sprite = sprite;
    }
}
