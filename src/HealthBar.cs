using UnityEngine;

/// <summary>
/// Hearts above the player's car. It follows the car, moves up with its level and scales the bar
/// with the hearts left.
/// </summary>
public class HealthBar : MonoBehaviour
{
    public Transform bar;                                   // bar whose x scale shows the hearts left
    public Vector3 offset = new Vector3(0f, 4f, 0f);        // place above the car
    public float levelHeight = 3f;                          // one level, as PlayerScript moves the collider

    Transform target;
    int maxHealth;
    int level = 1;

    public void SetTarget(Transform t, int health)
    {
        target = t;
        maxHealth = health;
        level = 1;
    }

    public void SetBarScale(int health, bool isIncrease)
    {
        Vector3 scale = bar.localScale;
        scale.x = Mathf.Clamp01((float)health / maxHealth);
        bar.localScale = scale;
    }

    /// <summary>
    /// Levels 1–3, as the car lifts.
    /// </summary>
    public void MovePos(int n)
    {
        level = n;
    }

    public void ResetHeartBarPos()
    {
        level = 1;
    }

    // In fever, health back to its maximum
    public void BoosterOn()
    {
        for (int i = PlayerScript.instance.health; i < maxHealth; i++)
            PlayerScript.instance.IncreaseHealth();
    }

    void LateUpdate()
    {
        if (target == null) return;

        transform.position = target.position + offset + Vector3.up * (levelHeight * (level - 1));
    }
}
