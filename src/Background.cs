/*
 * Scrolls this object's shared material texture along x at speed units per second, wrapping the
 * offset into 0 to 1 so it loops.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    new Renderer renderer;
    Vector2 offset;
    public float speed = 0.1f;

    void Awake()
    {
        renderer = GetComponent<Renderer>();
    }
    void Update()
    {
        float i = Mathf.Repeat(Time.time * speed, 1);

        offset.x = i;

        renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
    }
}
