using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Home-screen car picker. It maps the scroll position to char_num, shows the buy button for cars
/// not owned, and drops a toy car when the selection changes.
/// </summary>
public class CharSelector : MonoBehaviour
{
    public int playerCarCount;

    public Transform contentsTransform;
    public PlayerData playerData;                           // 플레이어 데이터

    public GameObject shopItems;                            // 플레이어가 구매 가능한 아이템
    public GameObject buyButton;                            // 구매 버튼
    public Text buyButtonText;                              // 구매 버튼에 보여지는 가격 Text
    public GameObject textTapToPlay;                        // Tap To Play

    public int[] carPrice;                                  // 차량 가격
    public int[] carHeart;                                  // 차량 허트 개수

    public Sprite[] hpBars;                                 // 차량별 체력바

    public GameObject fireWork;                             // 구매시 보여줄 폭죽
    public AudioSource audioSource;                         // 폭죽 재생시 사운드

    public ScrollRectSnap scrollRectSnap;                   // 자동 스크롤 기능 보유

    private List<GameObject> toyCarList = new List<GameObject>();

    public int char_num;                                    // charSelector에서 보여지는 Character의 넘버
    private int pre_char_num;                               // 숫자가 변화해야만 가격,구입여부를 업데이트 하기 때문에 필요

    private Vector3 genPos = new Vector3(3f, 20f, 0f);

    ListOnOff[] listOnOff;                                  // Contents 부모.

    void Awake()
    {
        listOnOff = shopItems.GetComponentsInChildren<ListOnOff>();
    }

    // Use this for initialization
    void Start()
    {
        // listOnOff, carHeart and hpBars are indexed in the same order as playerCarList.
        for (int i = 0; i < playerData.player.playerCarList.Length; i++)
        {
            if (playerData.player.playerCarList[i])
                listOnOff[i].imageOn();

            else
                listOnOff[i].imageOff();

            // hpBars starts at 3 hearts: 3 hearts uses hpBars[0]. A carHeart value below 3 throws.
            listOnOff[i].SetHeart(carHeart[i], hpBars[carHeart[i] - 3]);
        }

        char_num = scrollRectSnap.SetLastCar();

        DropCar();
    }


    // Update is called once per frame
    void Update()
    {
        // Selection is updated only on the main screen.
        if (PlayManager.instance.mainState != MainState.Main) return;

        FindCharacter();                        // SetCarList에서 개개별로 달려 있는 함수로부터 카운트 받아옴

        if (pre_char_num != char_num)            // 과거 char_num과 다를 경우만, 새로운 car 생성. Sound 가 플레이됨.
        {
            pre_char_num = char_num;

            SoundManager.PlaySfx(2);

            if (playerData.player.playerCarList[char_num])
            {
                CreateCar();            // 기존에 가지고 있는 차의 경우, 가격 오브젝트를 제거하고 구매 탭    

                InitBuyButton();        // BuyButton의 위치 및 크기를 초기화
            }

            else
                CreateBuyButton();      // 차를 구매 하지 않았을 때 
        }
    }

    // 홈으로 돌아갈 때 차량을 초기화 시킨다.
    public void Home()
    {
        // -1 is never a valid index, so Update treats the next frame as a new selection.
        pre_char_num = -1;

        CreateCar();
    }

    // 선택한 캐릭터 차량에 맞는 ObjectPool Prefabs 차량을 리턴한다.
    public GameObject SelectCar()
    {
        return ObjectPool.current.prefabs[char_num];
    }

    // 선택한 차량의 체력을 리턴한다.
    public int GetHealth()
    {
        return carHeart[char_num];
    }

    public void AllCarDelete()
    {
        while (0 < toyCarList.Count)
        {
            Destroy(toyCarList[0]);
            toyCarList[0] = null;
            toyCarList.RemoveAt(0);
        }
    }

    public void BuyCar()            // BuyButton에 연결된 함수.
    {
        int price = carPrice[char_num];

        // Uses the cached balance. If there are too few diamonds, the shop opens instead.
        if (PlayManager.instance.GetDiamond() < price)
        {
            PlayManager.instance.ShowShop();
            return;
        }

        PlayManager.instance.SubDiamond(price);                 // 다이아몬드를 감소시킴
        InitBuyButton();                                        // BuyButton의 위치 및 크기를 초기화

        listOnOff[char_num].imageOn();                          // Shop>MotherShop>ItemListOn>charX View>Shop 에있는 이미지를 켜는 메서드를 컴포넌트 해 놓음.

        CreateCar();                                            // 차 생성 및 모양 변경

        // Check Buy Car List
        // Save Buy Car Data
        playerData.player.playerCarList[char_num] = true;
        playerData.SaveCarList();

        // Update Achievement
        PlayManager.instance.achieveManager.CheckGetCarCount(playerData.PlayerCarCount());
        PlayManager.instance.achieveManager.CheckGetCarType(playerData.player.playerCarList);

        // Effect
        CameraShake.instance.Shake(0.2f);
        fireWork.SetActive(false);
        fireWork.SetActive(true);
        audioSource.Play();
    }

    // 플레이어가 선택한 차를 파악해서 변수(char_num)에 해당하는 차의 번호를 저장한다. 이 값을 기반으로 가격과 체력을 책정할 때 쓰임.
    void FindCharacter()
    {
        // Each car slot is 240 units wide on the content's local x. For example, x = -480 gives -2
        // + 2.5 = 0.5, and minus 0.5 gives car 0 after the sign flip. The result is clamped to 0
        // to playerCarCount-1.
        float carPos = contentsTransform.localPosition.x / 240f; // ScrollRectSnap의 젤 바닥감으로 수정

        carPos = carPos + 2.5f;

        char_num = ((int)(carPos - 0.5f)) * -1;

        if (char_num > playerCarCount - 1)
            char_num = playerCarCount - 1;

        else if (char_num < 0)
            char_num = 0;
    }

    // 선택한 차량을 생성한다.
    void CreateCar()
    {
        textTapToPlay.SetActive(true);

        DropCar();
        
        // Keeps about 10 dropped toy cars by destroying the oldest one.
        if (toyCarList.Count > 10)
        {
            Destroy(toyCarList[0]);
            toyCarList.RemoveAt(0);
        }
    }

    void DropCar()
    {
        // char_num is already the car shown (SetLastCar gives 0 with no saved last car).
        pre_char_num = char_num;

        GameObject pushedObject = Instantiate(ObjectPool.current.prefabs[char_num], genPos, Quaternion.identity) as GameObject;
        pushedObject.GetComponent<Rigidbody>().isKinematic = false;
        if (toyCarList.Count != 0)
        {
            // Knocks the previous toy car away with a push and a spin before the new one lands.
            toyCarList[toyCarList.Count - 1].GetComponent<Rigidbody>().AddForce(new Vector3(-1, 1, 0) * 20f, ForceMode.Impulse);
            toyCarList[toyCarList.Count - 1].GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * 1080f, ForceMode.Impulse);
        }
        toyCarList.Add(pushedObject);
    }

    // 실질적으로 구매 버튼의 위치와 크기를 변경하고, 가격 텍스트 또한 변경함.
    void CreateBuyButton()
    {
        textTapToPlay.SetActive(false);

        InitBuyButton();

        buyButtonText.text = carPrice[char_num].ToString();                        // GUI화된 숫자를 구함
        buyButton.SetActive(true);                                              // 차 계산창(크기,좌표)을 보여줌

        iTweenScale();
    }

    // BuyButton의 크기와 좌표를 초기화해줌.
    void InitBuyButton()
    {
        buyButton.SetActive(false);
        // Scale starts at zero so that iTweenScale can grow the button from nothing.
        buyButton.transform.localScale = Vector2.zero;
    }

    // BuyButton의 크기를 0에서 1로 만들어 더욱더 부드러운 인게임으로 만듬
    void iTweenScale()
    {
        Hashtable tween = new Hashtable();
        tween.Add("x", 1f);
        tween.Add("y", 1f);
        tween.Add("islocal", true);
        tween.Add("easeType", "easeOutBounce");
        tween.Add("time", 0.5f);

        iTween.ScaleTo(buyButton, tween);
    }
}
