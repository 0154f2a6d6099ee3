/*
 * Reacts to the player's contacts while PlayManager reports the Play state. Trigger contacts with
 * "Items" objects award diamonds or start fever mode and show a pooled effect. Solid collisions
 * either fling the obstacle away or end the run. Outside fever mode, a hit costs health, and the
 * hit that would spend the last point sets the crash, stops scrolling, shows smoke and passes a
 * hit label to GameOver. The pos, crashPos and obj fields are scratch values reused across calls.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour
{
    public GameObject smoke;
    private Vector3 pos;
    private Vector3 crashPos;
    private GameObject obj;
    readonly private Vector3 impactPos = new Vector3(-1f, 1f, 0f);


    //충돌체크
    void OnTriggerEnter(Collider other)
    {
        //게임중이 아니면
        if (PlayManager.instance.mainState != MainState.Play)
        {
            return;
        }

        if (other.gameObject.CompareTag("Items"))
        {
            ItemScript itemScript = other.gameObject.GetComponent<ItemScript>();
            pos = transform.position;
            // The pickup effect appears 3 units along x from the player's position.
            pos.x += 3f;

            switch (itemScript.item)
            {
                case Items.diamond:
                    PlayManager.instance.AddPlayDiamond(1);
                    SoundManager.PlaySfx((int)SfxSound.sfxdiamond);
                    obj = ObjectPool.current.GetObject((int)PoolObjectName.effect_diamodget);
                    break;
                case Items.cake:
                    PlayManager.instance.AddPlayDiamond(2);
                    SoundManager.PlaySfx((int)SfxSound.sfxget);
                    obj = ObjectPool.current.GetObject((int)PoolObjectName.effect_promitem);
                    break;
                case Items.nitro:
                    PlayManager.instance.FeverMode();

                    SoundManager.PlaySfx((int)SfxSound.sfxget);
                    
                    obj = ObjectPool.current.GetObject((int)PoolObjectName.effect_nitro);
                    break;
            }

            other.gameObject.SetActive(false);
            // Unparenting the effect lets it stay at pos instead of following any parent it had in
            // the pool.
            obj.transform.parent = null;
            obj.transform.position = pos;
            obj.SetActive(true);
        }
    }

    // 벽에 부딪혔을 때, 충돌한 순간에 순차적으로 실행됨.
    void OnCollisionEnter(Collision other)
    {
        //게임중이 아니면
        if (PlayManager.instance.mainState != MainState.Play)
        {
            return;
        }

        // Oil returns before the crash check, so it plays no crash sound and spawns no spark.
        if (other.collider.CompareTag("ADSOil"))  // 기름 웅덩이는 빵꾸 안냄ㅋ
        {
            return;
        }
        // Only the first hit that ends the run is handled; later contacts after SetCrash are
        // ignored.
        if (!PlayerScript.instance.isCrash)
        {
            // The first contact point is where both the smoke and the spark are placed.
            crashPos = other.contacts[0].point;

            if (!PlayManager.instance.isFeverMode)
            {
                // Health 2 or more absorbs the hit; with health 1 or less the else branch ends the
                // run.
                if (PlayerScript.instance.health > 1)
                {
                    // The obstacle gets an impulse of (-30, 30, 0) and a spin about its own x
                    // axis. Its collider is then disabled so the same obstacle cannot hit again.
                    other.collider.attachedRigidbody.AddForce(impactPos * 30, ForceMode.Impulse);
                    other.collider.attachedRigidbody.AddRelativeTorque(Vector3.left * 1080, ForceMode.Impulse);
                    other.collider.enabled = false;
                    PlayerScript.instance.DecreaseHealth();
                }
                else
                {
                    // Health is decreased before SetCrash and GameOver, so the last point is spent
                    // in the same frame that ends the run.
                    PlayerScript.instance.DecreaseHealth();

                    PlayerScript.instance.SetCrash();

                    //밀어내기
                    other.collider.attachedRigidbody.AddForce(Vector3.forward * 50, ForceMode.Impulse);
                    CameraShake.instance.Shake(.2f);

                    smoke.SetActive(true);  // 체력 0이면 연기남
                    smoke.transform.position = crashPos;

                    ScrollSystem.instance.StopScroll();
                    string hitText;
                    // Any tag other than Lamp or Tunnel is reported as "Car".
                    if (other.gameObject.CompareTag("Lamp")) 
                    {
                        hitText = "Lamp";
                    }
                    else if (other.gameObject.CompareTag("Tunnel")) 
                    {
                        hitText = "Tunnel";
                    }
                    else 
                    {
                        hitText = "Car";
                    }   
                    
                    PlayManager.instance.GameOver(hitText);
                }
            }
            else
            {
                // In fever mode obstacles are flung the same way, but health never changes.
                other.collider.attachedRigidbody.AddForce(impactPos * 30, ForceMode.Impulse);
                other.collider.attachedRigidbody.AddRelativeTorque(Vector3.left * 1080, ForceMode.Impulse);
                other.collider.enabled = false;
            }

            // 차 부딪히는 소리 재생
            SoundManager.PlaySfx((int)SfxSound.sfxsmash);

            // 차 부딪히면 스파크 재생
            Vector3 sparkPos = crashPos;
            // The spark uses the same +3 x offset as the pickup effects, here taken from the
            // contact point.
            sparkPos.x += 3f;
            obj = ObjectPool.current.GetObject((int)PoolObjectName.effect_crumb);
            obj.transform.position = sparkPos;
            obj.SetActive(true);
        }
    }

    public void SetOffSmoke()
    {
        // This only hides the smoke. Nothing in this class calls it, so it is meant to be called
        // from outside.
        smoke.SetActive(false);
    }
}
