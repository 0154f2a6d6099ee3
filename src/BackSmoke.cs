/*
 * Keeps one of two smoke objects active: index 0 normally, index 1 while PlayManager runs fever
 * mode.
 */
using UnityEngine;

public class BackSmoke : MonoBehaviour 
{
    public GameObject[] backSmokes;

    public void NormalSmokeOn()
    {
        backSmokes[0].SetActive(true);
        backSmokes[1].SetActive(false);
    }

    public void FeverSmokeOn()
    {
        backSmokes[0].SetActive(false);
        backSmokes[1].SetActive(true);
    }
}
