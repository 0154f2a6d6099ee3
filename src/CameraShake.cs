using UnityEngine;

/// <summary>
/// Shakes the camera for a while, then puts it back where it was.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;

    public float amount = 0.3f;                             // how far the camera moves

    float shakeTime;
    Vector3 originPos;

    void Awake()
    {
        instance = this;
    }

    public void Shake(float seconds)
    {
        // A shake during a shake goes on from the same resting place.
        if (shakeTime <= 0f)
            originPos = transform.localPosition;

        shakeTime = seconds;
    }

    void Update()
    {
        if (shakeTime <= 0f) return;

        shakeTime -= Time.deltaTime;

        if (shakeTime > 0f)
            transform.localPosition = originPos + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
        else
            transform.localPosition = originPos;
    }
}
