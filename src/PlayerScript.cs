/*
 * Drives the player's car. GameStart builds the selected car model and health bar, GameRestart and
 * Home reset it, and each tap during play advances a three-step jump cycle. Each step fires an
 * animator trigger, plays a sound and shifts the car's box collider up or down. Reset plays a
 * returning animation so the collider ends back at its starting height, and SetCarModel strips
 * components the player car must not keep.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    public static PlayerScript instance;
    public CharSelector charSelector;
    public CameraBehavior cameraBehavior;
    public GameObject lineRenderers;
    public HealthBar healthBar;

    public int health;
    int maxHealth;

    public Animator animator;
    public GameObject smoke;
    public GameObject crashEff;
        public GameObject[] itemEff;

    [HideInInspector]
    public BackSmoke backSmoke;

    public bool isCrash;
    public bool isInvincible;

    PlayerCollider playerCollider;
    BoxCollider boxCollider;

    GameObject carModel;
    Vector3 pos;
    int touchCnt = 1;

    void Awake()
    {
        instance = this;
    }

    public void GameStart() {
        charSelector.AllCarDelete();
        lineRenderers.SetActive(true);

        // SetCarModel must run before the health bar is targeted, since the bar follows the new
        // model's transform.
        SetCarModel(charSelector.SelectCar());
        health = charSelector.GetHealth();
        // maxHealth is only set here, so IncreaseHealth clamps to the value from the last
        // GameStart.
        maxHealth = health;

        healthBar.gameObject.SetActive(true);
        healthBar.SetTarget(carModel.transform, health);
        healthBar.SetBarScale(health, false);

        Reset();
    }
    public void GameRestart() {
        // Reuses the existing model, so GameStart must have run first.
        carModel.transform.localPosition = Vector3.zero;

        health = charSelector.GetHealth();
        healthBar.SetBarScale(health, false);
        healthBar.ResetHeartBarPos();

        Reset();
    }

    public void Home()
    {
        Reset();

        lineRenderers.SetActive(false);
        healthBar.gameObject.SetActive(false);

        // Reset runs before this because it uses the model's collider components.
        Destroy(carModel);
        carModel = null;
        charSelector.Home();
    }


    public void GetTouch()
    {
        if (PlayManager.instance.mainState != MainState.Play) return;

        TouchCntCalc();
        AnimationChange(touchCnt);

        healthBar.MovePos(touchCnt);
    }
    public void SetCrash() {
        isCrash = true;
    }
    public bool AllCrash() {
        return isCrash;
    }

    public bool IsMyCar() {
        // Only an owned car is remembered as lastCarNum in PlayerPrefs.
        if (charSelector.playerData.player.playerCarList[charSelector.char_num] == true) {
            PlayerPrefs.SetInt("lastCarNum", charSelector.char_num);
            return true;
        }
        else {
            return false;
        }
    }

    public void IncreaseHealth()
    {
        health++;

        if(health > maxHealth)
            health = maxHealth;

        healthBar.SetBarScale(health, true);
    }
    public void DecreaseHealth()
    {
        health--;
        healthBar.SetBarScale(health, false);
    }


    private void Reset()
    {
        // Undoes the collider offset of the current step: from step 3 (+6 in total) case 4
        // subtracts 6, and from step 2 (+3) case 5 subtracts 3; step 1 is already at the base
        // height.
        if(touchCnt == 3)
        {
            AnimationChange(4);
        }
        else if(touchCnt == 2)
        {
            AnimationChange(5);
        }

        playerCollider.SetOffSmoke();

        isCrash = false;
        touchCnt = 1;
    }


    void SetCarModel(GameObject prefab)
    {
        if (carModel != null) {
            Destroy(carModel);
        }

        Transform t = transform.FindChild("Car");

        carModel = Instantiate(prefab, transform.position, Quaternion.identity) as GameObject;
        carModel.transform.parent = t;

        carModel.name = "PlayerCar";
        carModel.tag = "Player";
        carModel.AddComponent<WheelAttach>();
        carModel.AddComponent<PlayerCollider>();
        playerCollider = carModel.GetComponent<PlayerCollider>();
        // The smoke object is handed to the collider so Reset can turn it off through SetOffSmoke.
        playerCollider.smoke = smoke;

        // Toggling the Car child off and on runs OnDisable and OnEnable on its active components,
        // including those of the new model.
        t.gameObject.SetActive(false);
        t.gameObject.SetActive(true);
        backSmoke = carModel.GetComponent<BackSmoke>();

        // Removes components meant for other cars; the model is then made kinematic without
        // gravity so physics no longer moves it.
        Destroy(carModel.GetComponent<OtherCollider>());
        Destroy(carModel.GetComponent<InitScript>());
        Destroy(t.FindChild("PlayerCar").FindChild("Body").FindChild("Mesh").GetComponent<RigidbodyAttach>());

        if(carModel.GetComponent<Rigidbody>())
        {
            carModel.GetComponent<Rigidbody>().useGravity = false;
            carModel.GetComponent<Rigidbody>().isKinematic = true;
        }

        cameraBehavior.SetTarget(t.FindChild("PlayerCar").FindChild("Body"));

        boxCollider = carModel.GetComponent<BoxCollider>();

        // Invincibility works by disabling the collider, so no hits register.
        if(isInvincible)
            boxCollider.enabled = false;
    }



    #region TouchAndAnimation

    void TouchCntCalc()
    {
        // touchCnt cycles 1, 2, 3, 1; e.g. a tap at 3 wraps to 1 and plays the 3-to-1 landing.
        if (touchCnt >= 3) { touchCnt = 1; }
        else { touchCnt++; }
    }
    void AnimationChange(int cnt)
    {
        // Offsets build on the current center: cases 2 and 3 add 3 each and case 1 takes 6 away,
        // so a full cycle nets zero.
        pos = boxCollider.center;

        switch (cnt)
        {
            case 1:
                animator.SetTrigger("Jump3_1");
                pos.y -= 6;
                SoundManager.PlaySfx(5);
                break;

            case 2:
                animator.SetTrigger("Jump1_2");
                pos.y += 3;
                SoundManager.PlaySfx(5);
                break;

            case 3:
                animator.SetTrigger("Jump2_3");
                pos.y += 3;
                SoundManager.PlaySfx(5);
                break;

            case 4:
                animator.SetTrigger("Jump3_1");
                pos.y -= 6;
                break;

            case 5:
                animator.SetTrigger("Jump2_3");
                animator.SetTrigger("Jump3_1");
                pos.y -= 3;
                break;

            case 6:
                animator.SetTrigger("Crash");
                break;

            case 7:
                animator.SetTrigger("Reset");
                break;
        }

        boxCollider.center = pos;
    }

    #endregion
}
