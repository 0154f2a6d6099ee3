using System.Linq;
using TapjoyUnity;
using UnityEngine;
using Xunit;

// The engine is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the start's scene on a fresh save and drives it with frames and the start's commands.
/// </summary>
public abstract class SceneTest
{
    protected Scene s;
    protected PlayManager pm { get { return s.playManager; } }
    protected static AndroidAdMobController Ads { get { return SA_Singleton<AndroidAdMobController>.Instance; } }
    protected static GooglePlayManager Play { get { return SA_Singleton<GooglePlayManager>.Instance; } }

    protected void Load(bool tutorialDone = true, int diamonds = 0, bool keepSave = false, int sections = 15)
    {
        if (!keepSave) PlayerPrefs.DeleteAll();
        if (tutorialDone) PlayerPrefs.SetInt("isTutorial", 1);
        s = new Scene(sections);
        Tapjoy.AwardCurrency(diamonds);
        Engine.Frame(Engine.FrameTime);
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Program.Do(s, c);
    }

    protected static void Run(float seconds) { Engine.Run(seconds); }

    protected GameObject Car { get { return Program.PlayerCar(s); } }
    protected int Level { get { return 1 + (int)(Car.GetComponent<BoxCollider>().center.y / 3f); } }
    protected AudioSource Sfx { get { return s.soundManager.gameObject.GetComponents<AudioSource>()[0]; } }
    protected AudioSource Music { get { return s.soundManager.gameObject.GetComponents<AudioSource>()[1]; } }

    protected void CrashOut()
    {
        for (int i = 0; i < 10 && pm.mainState == MainState.Play; i++) Do("hit car");
    }

    protected void GameOver()
    {
        CrashOut();
        Run(1.6f);
    }

    /// <summary>A run from the main screen that lasts so long, then its finish.</summary>
    protected void PlayToFinish(float seconds = 0f)
    {
        Do("tap");
        Run(seconds);
        GameOver();
    }

    /// <summary>Active objects whose name starts so.</summary>
    protected static GameObject[] Named(string prefix)
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith(prefix)).Select(t => t.gameObject).ToArray();
    }
}
