/*
 * Every 20 seconds while the game is in the Play state, shows the dino with its sound and steps it
 * toward negative z each fixed update. The camera shakes once a second until the dino passes z
 * -110, then Init hides it and puts it back. Disabling the component cancels the timer and stops
 * both coroutines.
 */
using UnityEngine;
using System.Collections;

public class DinoScript : MonoBehaviour {

    public Transform dino;
    Vector3 oriPos;
    Vector3 newPos;

    AudioSource audioSource;

    bool isActive;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // Stored once so every Init returns the dino to its scene start point.
        oriPos = dino.position;
    }

    void OnEnable()
    {
        Init();
        InvokeRepeating("ShowDino", 0f, 20f);
    }
    void OnDisable()
    {
        CancelInvoke("ShowDino");
        StopAllCoroutines();
    }

    void ShowDino()
    {
        if (PlayManager.instance.mainState != MainState.Play)
            return;

        StartCoroutine("MoveDino");
        StartCoroutine("Shake");
    }

    IEnumerator MoveDino()
    {
        isActive = true;
        dino.gameObject.SetActive(true);
        audioSource.Play();

        while (dino.position.z > -110f)
        {
            newPos = dino.position;
            newPos.z -= 1.2f;
            dino.position = newPos;

            yield return new WaitForFixedUpdate();
        }
        Init();
    }
    IEnumerator Shake()
    {
        yield return new WaitForSeconds(0.37f);

        // Init clears isActive when the walk ends, which stops the shakes.
        while (isActive)
        {
            CameraShake.instance.Shake(0.2f);
            yield return new WaitForSeconds(1f);
        }
    }
            
    void Init()
    {
        isActive = false;
        dino.position = oriPos;
        dino.gameObject.SetActive(false);
    }
}
