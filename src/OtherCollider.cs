using UnityEngine;

public class OtherCollider : MonoBehaviour
{
    Vector3 pos;
    GameObject obj;

    void OnCollisionEnter(Collision other)
    {
        // Only ReturnObject-tagged collisions spawn the pooled object and play the sound.
        if (other.gameObject.CompareTag("ReturnObject"))
        {
            pos = other.contacts[0].point;
            // Shifts the spawn 3 units along x from the contact point, so it does not appear
            // inside the collider.
            pos.x += 3;

            // Pool index 40 is fixed here; it must match the prefab order in ObjectPool.
            obj = ObjectPool.current.GetObject(40); // Call for others map down shit
            obj.transform.position = pos;
            obj.SetActive(true);

            SoundManager.PlaySfx(8); // play the dump truck sounds
        }
    }
}
