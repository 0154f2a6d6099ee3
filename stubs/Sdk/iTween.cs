// Replacement for the iTween tweening library, written from its callers: RotateTo and ScaleTo with
// the keys "x", "y", "z", "islocal", "looptype" ("pingpong"), "easeType" ("easeOutBounce", else
// linear) and "time". A tween is a component that moves the value each frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool isScale, isLocal, pingPong, bounce;
    Vector3 from, to;
    float time, elapsed;

    public static void RotateTo(GameObject target, Hashtable args) { Begin(target, false, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Begin(target, true, args); }

    // A new tween of the same kind replaces the running one.
    static void Begin(GameObject target, bool isScale, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.isScale == isScale) running.enabled = false;

        iTween tween = target.AddComponent<iTween>();
        tween.isScale = isScale;
        tween.isLocal = args["islocal"] is bool local && local;
        tween.pingPong = (args["looptype"] as string) == "pingpong";
        tween.bounce = (args["easeType"] as string) == "easeOutBounce";
        tween.time = Convert.ToSingle(args["time"]);
        tween.from = tween.Value;
        tween.to = new Vector3(Read(args, "x", tween.from.x), Read(args, "y", tween.from.y), Read(args, "z", tween.from.z));
    }

    static float Read(Hashtable args, string key, float current) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current; }

    Vector3 Value
    {
        get { return isScale ? transform.localScale : isLocal ? transform.localRotation.eulerAngles : transform.rotation.eulerAngles; }
        set
        {
            if (isScale) transform.localScale = value;
            else if (isLocal) transform.localRotation = Quaternion.Euler(value);
            else transform.rotation = Quaternion.Euler(value);
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = elapsed / time;
        // pingpong goes to the target and back, over and over.
        if (pingPong) { t %= 2f; if (t > 1f) t = 2f - t; }
        else t = Mathf.Clamp01(t);

        Value = from + (to - from) * (bounce ? Bounce(t) : t);

        if (!pingPong && elapsed >= time) enabled = false;
    }

    // A stopped tween, or one on a disabled object, is gone.
    void OnDisable()
    {
        Destroy(this);
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
