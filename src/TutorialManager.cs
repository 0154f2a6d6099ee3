using UnityEngine;

/// <summary>
/// The first run's tutorial. Each tap on its touch area lifts the car and shows the next step;
/// after the last step it hides itself and hands touch back to PlayManager.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public GameObject[] steps;                              // one message a step

    int step;

    public void Init()
    {
        step = 0;
        ShowStep();
    }

    // The tutorial's touch area
    public void OnTouch()
    {
        PlayerScript.instance.GetTouch();

        step++;

        if (step < steps.Length)
        {
            ShowStep();
            return;
        }

        gameObject.SetActive(false);
        PlayManager.instance.CompleteTutorial();
    }

    void ShowStep()
    {
        for (int i = 0; i < steps.Length; i++)
            steps[i].SetActive(i == step);
    }
}
