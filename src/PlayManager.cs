using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TapjoyUnity;

/// <summary>
/// Game flow states. Most public entry points check this first so that a second tap cannot run a
/// transition twice.
/// </summary>
public enum MainState
{
    Main,
    Play,
    Delay,
    Fever,
    Finish,
    Shop,
    InitState,
}

/// <summary>
/// Central game controller. It drives the state changes, the distance score, fever, game over,
/// continues and the diamond balance kept in the ad network's virtual currency.
/// </summary>
public class PlayManager : MonoBehaviour
{
    public static PlayManager instance;

    public PlayerData playerData;   // EncyptedPlayerPrefs 정보에 접근하기 위함

    public MainState mainState; // 상태값
    public PlayerScript playerScript;// 플레이어의 움직임을 담당하는 스크립트
    public UISliderManager playUISliderManager;// 게임 내 UI를 담당하는 스크립트
    public UISliderManager endUISliderManager; // 게임 재시작시 UI를 담당하는 스크립트
    public UISliderManager shopUISliderManager;// 상점 UI를 담당하는 스크립트
    public UISliderManager homeUISliderManager;// 홈 UI를 담당하는 스크립트
    public ThemeManager themeManager;// 테마 스크립트

    public AdmobManager admobManager;// 애드몹을 담당하는 스크립트
    public CaptureManager captureManager;// 캡쳐를 담당하는 스크립트
    public AchieveManager achieveManager;// 구글 업적 관리 스크립트
    public GPGSManager gpgsManager;// 구글 플레이를 담당하는 스크립트

    public GameObject tutorialManager;// 튜토리얼 매니저
    public GameObject startMSG;// 게임 초기 문구 보여줌
    public GameObject rankScript;                           // 홈 화면에서 랭킹 보여줌
    public GameObject touchManager;                         // 플레이어 클릭이벤트 담당
    public GameObject lineEff;                              // 피버 타임에서 보여지는 장식
    public GameObject[] endAnimation;                       // 피버타임이 끝날때 나오는 애니메이션

    public GameObject[] Btn_UnityAds;                       // UnityAds 보기 버튼을 담당

    public Image[] continueImages;                          // 이어하기 버튼의 FillAmount
    public Button[] continueButtons;                        // 이어하기 버튼

    public AudioSource continueAudio;                       // 이어하기 버튼의 Fillamount 다 떨어지기 1초전에 재생

    public float continueTime;                              // 이어하기 버튼의 FillAmount 가 다 떨어지기까지 걸리는 시간

    public PopupScript popupScript;                         // Popup 형태의 자동 시작 장면
    public GameObject HighScorePopup;                       // 게임 종료시 최고 기록 갱신을 보여줌

    public OilEmitter oilEmitter;                           // 기름을 생성함

    // UI
    public Text text_Score;                                 // 인게임에서 이동한 거리
    public Text text_Diamond;                               // 인게임에서 획득한 스타
    public Text text_FinishNowStep;                         // 게임 종료 후 이번에 이동한 거리
    public Text text_FinishBestStep;                        // 게임 종료 후 최고 기록 거리

    public WhiteTransition whiteTransition;
    public GameObject End_BlackBack;

    public Image fadeImage;
    public Color sourColor;
    public Color destColor;

    public bool isFeverMode;

    public bool isUIMove; // UI가 이동중일 때, 게임 메인으로 돌아갈 수 있어서 넣음
    public bool isTutorial;                                 // 튜토리얼을 이미 플레이하였는가?

    float score;                                            // 이동거리 체크하기 위함
    int nowScore;                                           // 인게임에서 이동한 거리

    float countScore;                                       // 이동거리 Count 코루틴

    int preScore;

    int distValue = 4;                                      // 거리를 올리는 값

    int gameCnt;                                            // 게임 횟수

    int accScore;                                           // On UnityAds Button

    bool isUseADS;                                          // 광고보고 이어하기를 했는지?

    int playDiamond;                                        // 인게임에서 얻은 Diamond 수를 집계
    int awardDiamond;                                       // The last award sent to Tapjoy
    int unsentDiamond;                                      // Failed awards, sent with the next one

    bool popup;                                             // 팝업 창을 최초 1회 보이고 false

    void Awake()
    {
        // 다른 클래스에서 접근하기 쉽환경 만들어줌
        if (instance == null)
            instance = this;


        mainState = MainState.Main;
    }

    void OnEnable()
    {
        // The balance lives in Tapjoy. These callbacks are the only place the local diamondCnt is
        // overwritten with the server balance.
        Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
        Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;

        Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
        Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;

        Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
        Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;

    }

    void OnDisable()
    {
        Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
        Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;

        Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
        Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;

        Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
        Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
    }

    // Use this for initialization
    void Start()
    {
        // 해시된 값을 Key 값으로 사용
        EncryptedPlayerPrefs.keys = new string[5];
        EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
        EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
        EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";

        SoundManager.PlayMusic("BGM");

        // 무적아이템을 갖고 있지 않을때만 스피드 업!
        if (!playerScript.isInvincible)
            InvokeRepeating("SpeedUp", 0f, 10f);

        StartCoroutine("FadeIn");

        Tapjoy.GetCurrencyBalance();


        // With no saved key, isTutorial keeps its Inspector value.
        if (PlayerPrefs.HasKey("isTutorial"))
        {
            if (PlayerPrefs.GetInt("isTutorial") > 0)
                isTutorial = true;

            else
                isTutorial = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
            DialogPopUp();

        // Distance counts only while in Play and only after the tutorial is done. Delay and Fever
        // both stop it.
        if (mainState != MainState.Play) return;

        if (!isTutorial) return;

        // Distance grows by distValue metres per second: 4 normally, 8 in fever. Ten seconds of
        // normal play gives 40 m.
        score += Time.deltaTime * distValue;

        nowScore = (int)score;

        // The text is rebuilt only when the whole metre value changes, to avoid a string
        // allocation every frame.
        if (preScore != nowScore)
        {
            text_Score.text = string.Format("{0} m", nowScore.ToString());
            preScore = nowScore;
        }
    }

    public void GameStart()
    {
        // The check for Play below can never pass once this one has, since Main is not Play.
        if (mainState != MainState.Main) return;

        if (mainState == MainState.Play) return;

        // Start is allowed only when the car currently shown is owned.
        if (!playerScript.IsMyCar()) return;

        mainState = MainState.Play;


        touchManager.SetActive(false);

        Init();                                         // 기본적인 초기화

        oilEmitter.DeleteOil();                         // 기름 제거

        playerScript.GameStart();                       // 캐릭터 화면 밖으로 밀어냄. 맵 스크롤 시작

        ScrollSystem.instance.PlayNScroll();             // 지역 관리 및 기름 생성

        ScrollSystem.instance.Restart();

        rankScript.SetActive(false);                    // 홈에서 순위 지움
        whiteTransition.FadeStart();                    // 페이드 인

        playUISliderManager.Btn_ShowAndHide();          // UI 보기

        admobManager.HideBanner();                      // 광고 숨기기

        SoundManager.PlaySfx(3);                        // 게임 시작시 사운드 재생

        // The first run goes to the tutorial instead of normal touch input. Touch is turned back
        // on in CompleteTutorial.
        if (isTutorial)
            touchManager.SetActive(true);

        else
        {
            tutorialManager.SetActive(true);
            tutorialManager.GetComponent<TutorialManager>().Init();
        }
    }

    // 게임이 종료되었을 때, 게임을 재시작하는 메소드.
    public void GameRestart()
    {
        // Restart is allowed only from Finish, so it cannot fire during the Delay state of the end
        // animation.
        if (mainState != MainState.Finish) return;                      // 게임 종료후에만 재시작

        if (mainState == MainState.Play) return;

        mainState = MainState.Play;

        touchManager.SetActive(false);

        Init();                                                    // 기본적인 초기화

        oilEmitter.DeleteOil();                                    // 기름 제거

        playerScript.GameRestart();                                // 플레이어 캐릭터 초기화

        ScrollSystem.instance.Restart();                            // 맵 처음으로 되돌림

        /* UI 관련 변수 초기화 */
        rankScript.SetActive(false);                               // 순위 지움
        End_BlackBack.SetActive(false);

        whiteTransition.FadeStart();                               // 페이드 인

        endUISliderManager.Btn_ShowAndHide();                      // 게임이 끝난 후 나열되는 ui(정지시간, 시작시간, 홈 버튼, 재시작 버튼)의 슬라이더가 보여지다(true) 안보여진다(false) 하는 메소드 호출

        admobManager.HideBanner();                                 // 광고 숨기기

        SoundManager.PlaySfx(3);                                   // 게임 시작시 사운드 재생

        continueAudio.enabled = false;                             // 이어하기 사운드를 제거
        StopCoroutine("DecreaseTime");                             // 이어하기 버튼 타이머 Off

        for (int i = 0; i < continueImages.Length; i++)            // ContinueButton's Fill Amount = 1
            continueImages[i].fillAmount = 1f;

        touchManager.SetActive(true);
    }

    // 게임이 종료되었을 때, 광고를 보고 이어하기.
    public void ContinueStart(bool type)                                                            // type : 광고 버튼을 보고 이어하기 = false, 별로 이어하기 = true
    {
        if (mainState != MainState.Finish) return;                      // 게임 종료후에만 이어할 수 있음

        if (mainState == MainState.Play) return;

        // 다이아몬드로 이어하기 버튼 클릭
        if (type)
        {
            // The diamond count is the last cached balance. GetDiamond only starts a refresh; the
            // new value arrives later through a callback.
            if (GetDiamond() < 50) return;

            SubDiamond(50);
        }

        mainState = MainState.Play;

        touchManager.SetActive(false);

        // Set before ContinueInit, which does not clear it, so SetContinueButtons disables
        // continue on the next game over.
        isUseADS = true;

        // The score is not reset, so the run keeps its distance.
        ContinueInit();                                                  // 기본적인 초기화

        oilEmitter.DeleteOil();                                          // 기름 제거

        playerScript.GameRestart();                                      // 플레이어 캐릭터 초기화

        ScrollSystem.instance.ContinueStart();                           // 맵 관리

        /* UI 관련 변수 초기화 */
        End_BlackBack.SetActive(false);

        whiteTransition.FadeStart();                                    // 페이드 인

        endUISliderManager.Btn_ShowAndHide();                           // 게임이 끝난 후 나열되는 ui(정지시간, 시작시간, 홈 버튼, 재시작 버튼)의 슬라이더가 보여지다(true) 안보여진다(false) 하는 메소드 호출

        admobManager.HideBanner();                                      // 광고 숨기기

        SoundManager.PlaySfx(3);                                        // 게임 시작시 사운드 재생

        continueAudio.enabled = false;                                  // 이어하기 사운드를 제거
        StopCoroutine("DecreaseTime");                                  // 이어하기 버튼 타이머 Off

        for (int i = 0; i < continueImages.Length; i++)                 // ContinueButton's Fill Amount = 0
            continueImages[i].fillAmount = 0f;

        touchManager.SetActive(true);
    }

    // 게임 시작 전, 홈 버튼을 눌러 다른 해금 캐릭터를 플레이 할 수 있는 화면으로 돌아가는 메소드.
    public void Home()
    {
        // Home is allowed only from the finish screen.
        if (mainState != MainState.Finish) return;

        if (mainState == MainState.Main) return;

        mainState = MainState.Main;

        touchManager.SetActive(false);

        Init();                                                 // 기본적인 초기화

        playerScript.Home();                                    // 플레이어 캐릭터 선택 가능화면으로 되돌림

        ScrollSystem.instance.StopScroll();                      // 맵 스크롤 중지
        ScrollSystem.instance.OffAllSection();
        ScrollSystem.instance.InitList();                        // 맵 지역 구역 초기화

        rankScript.SetActive(true);                             // 순위 보여줌
        End_BlackBack.SetActive(false);

        whiteTransition.FadeStart();                            // 페이드 인

        homeUISliderManager.Btn_ShowAndHide();                  // 게임이 끝난 후 나열되는 ui(정지시간, 시작시간, 홈 버튼, 재시작 버튼)의 슬라이더가 보여지다(true) 안보여진다(false) 하는 메소드 호출

        themeManager.SetRandomTheme();                          // RandomTheme

        continueAudio.enabled = false;                          // 이어하기 사운드를 제거
        StopCoroutine("DecreaseTime");                          // 이어하기 버튼 타이머 Off

        for (int i = 0; i < continueImages.Length; i++)         // ContinueButton's Fill Amount = 1
            continueImages[i].fillAmount = 1f;

        // Touch comes back after 2 seconds, so taps cannot land while the home transition is still
        // moving.
        Invoke("DelayTouch", 2f);                               // 난잡하게 클릭하는 것을 방지하기 위함
    }

    void DelayTouch()
    {
        touchManager.SetActive(true);
    }

    // 플레이어가 게임을 종료하는 메소드.
    public void GameOver(string msg)
    {
        // Delay guards against repeated collisions during the end sequence. In Fever the player
        // cannot die.
        if (mainState == MainState.Delay) return;
        if (mainState == MainState.Fever) return;

        touchManager.SetActive(false);

        mainState = MainState.Delay;                            // GameOver(p-o) 메소드를 호출하는 모든 상태에서 그 이후 코드가(특히 중첩되면 안되는 코드) 중첩 실행 되는 것을 방지하기 위해 상태값을 Delay로 변경

        ShowEndAnimations(msg);                                 // 게임 종료시 나올 애니메이션 재생 : 충돌 오브젝트

        playerData.SavePlayTime();                              // 게임 종료시 게임 한판의 플레이시간을 저장!

        // Must run before ShowFinishStep, which reads the bestScore that SaveScore may have just
        // written.
        SaveScore();

        ShowFinishStep();                                       // 게임 종료시 이동거리와 최고기록 거리를 화면에 보여줌

        SetContinueButtons();                                   // 광고보고 이어하기버튼 활성화 상태

        // Stops fever partway through. isFeverMode and distValue are cleared later by Init or
        // ContinueInit.
        StopCoroutine("LetsFeverTime");

        StartCoroutine("GameOverCoroutine");                    // Delayed Application of the Game state up for End Animation
    }

    // 게임 종료시 동작 순서를 규정한 코루틴
    IEnumerator GameOverCoroutine()
    {
        yield return new WaitForSeconds(0.5f);                  // 0.5초 상태

        SetBtnUnityAds();
        endUISliderManager.Btn_ShowAndHide();                   // 게임이 끝난 후 나열되는 ui(정지시간, 시작시간, 홈 버튼, 재시작 버튼)의 슬라이더가 보여지다(true) 안보여진다(false) 하는 메소드 호출
        End_BlackBack.SetActive(true);

        if (popup)
        {
            popup = false;

            HighScorePopup.SetActive(true);
        }

        yield return new WaitForSeconds(1f);                    // 그 이후 1초 상태

        // Finish is set only after the 1.5 s sequence, so restart, continue and home buttons do
        // nothing until the end UI has settled.
        mainState = MainState.Finish;                           // 게임이 끝난 이후 상태값을 Finish으로 변경 (단, Delay 상태에 있지않을때)

        // Diamonds from the run are sent to Tapjoy. They were already added to the local count in
        // AddPlayDiamond, and the award callback then replaces it with the server balance.
        AddDiamond(playDiamond);
        playDiamond = 0;

        admobManager.ShowBanner();                              // 배너 광고 보여줌

        GameCountUpAndShowADS();                                 // 3회째 전면 광고 로드, 5회째 전면 광고 표시
        ShowRateUs();

        StartCoroutine("DecreaseTime");                         // 이어하기 버튼 타이머 On

        CheckAchievement();                                     // 최고기록, 누적거리, 누적시간 업적을 체크

        touchManager.SetActive(true);
    }

    /// <summary>
    /// Saves the no-ads purchase flag and removes the banner at once.
    /// </summary>
    public void SetNoAds()
    {
        playerData.player.isNoAds = true;

        PlayerPrefs.SetInt("IsNoAds", 1);

        admobManager.DestroyBanner();
    }

    public bool GetNoAds()
    {
        return playerData.player.isNoAds;
    }

    // 상점을 보여용. 버튼에 연결되 있다.
    public void ShowShop()
    {
        shopUISliderManager.Btn_ShowAndHide();                  // 상점 UI를 보여줌

        ChangeStateToShop();                                    // 상태를 상점 모드로 변경
    }

    public void ChangeStateToShop()
    {
        mainState = MainState.Shop;                             // 상태를 상점 모드로 변경
        rankScript.SetActive(false);

        // Btn_ShowAndHide toggles the panel. ShowShop has already started the slide, so isUIMove
        // makes this second call return at once.
        shopUISliderManager.Btn_ShowAndHide();
    }

    public void ChangeStateToMain()
    {
        mainState = MainState.Main;                             // 상태를 메인 모드로 변경
        rankScript.SetActive(true);

        shopUISliderManager.Btn_ShowAndHide();
    }

    public void CompleteTutorial()
    {
        isTutorial = true;

        startMSG.SetActive(true);

        touchManager.SetActive(true);

        // 튜토리얼 완료고 저장
        PlayerPrefs.SetInt("isTutorial", 1);
    }

    public void AddDiamond(int n)
    {
        awardDiamond = n + unsentDiamond;
        unsentDiamond = 0;
        Tapjoy.AwardCurrency(awardDiamond);
    }

    /// <summary>
    /// Updates the local count straight away for the HUD. The server is credited at game over.
    /// </summary>
    public void AddPlayDiamond(int n)
    {
        playDiamond += n;
        playerData.diamondCnt += n;
        ShowDiamond();
    }

    /// <summary>
    /// Asynchronous. The local balance changes only when HandleSpendCurrencyResponse arrives.
    /// </summary>
    public void SubDiamond(int n)
    {
        Tapjoy.SpendCurrency(n);
    }

    public int GetDiamond()
    {
        Tapjoy.GetCurrencyBalance();

        return playerData.diamondCnt;
    }

    void ShowDiamond()
    {
        text_Diamond.text = string.Format("{0}", playerData.diamondCnt.ToString());
    }

    // 피버 모드를 시작함
    public void FeverMode()
    {
        // Fever cannot start during the game-over Delay state, and cannot stack.
        if (mainState == MainState.Delay) return;

        if (isFeverMode) return;

        StartCoroutine("LetsFeverTime");
    }

    /// <summary>
    /// 3 seconds of double scroll speed and double distance, then 1 more second at normal speed
    /// while still marked fever, which stops GameOver and SpeedUp.
    /// </summary>
    IEnumerator LetsFeverTime()
    {
        isFeverMode = true;

        ScrollSystem.instance.PlayFScroll();             // 맵 속도 증가

        distValue = 8;

        playerScript.backSmoke.FeverSmokeOn();                  // 피버 타임일 때, 플레이어의 연기를 변경
        playerScript.healthBar.BoosterOn();                     // 피버 타임일 때, HP Max 상승

        lineEff.SetActive(true);

        SoundManager.PlaySfx(1);                                // 피버 타임이 되면 사운드 재생

        yield return new WaitForSeconds(3f);                    // 3초 Fever

        ScrollSystem.instance.PlayNScroll();                     // 맵 재생

        distValue = 4;

        playerScript.backSmoke.NormalSmokeOn();                 // 일반 상태시 
        yield return new WaitForSeconds(1.0f);

        isFeverMode = false;
    }

    // 게임이 끝날때 애니메이션
    void ShowEndAnimations(string msg)
    {
        if (string.Equals(msg, "Car"))
        {
            endAnimation[0].SetActive(true);
        }

        else if (string.Equals(msg, "Lamp"))
        {
            endAnimation[1].SetActive(true);
        }

        else if (string.Equals(msg, "Tunnel"))
        {
            endAnimation[2].SetActive(true);
        }
    }

    void CheckAchievement()
    {
        // Achievements and leaderboard scores are sent only while Google Play is connected.
        // Results from offline runs are not sent later.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            achieveManager.CheckDistance(nowScore);

            achieveManager.CheckPlayTime(playerData.player.playTime);

            gpgsManager.SubmitScore(nowScore);
        }
    }

    void SaveScore()
    {
        EncryptedPlayerPrefs.SetInt("nowScore", nowScore);

        int bestScore = EncryptedPlayerPrefs.GetInt("bestScore");

        // bestScore == 0 also counts as a new record, so a 0 m first run still shows the popup.
        if (nowScore > bestScore || bestScore == 0)
        {
            EncryptedPlayerPrefs.SetInt("bestScore", nowScore);

            popup = true;
        }
    }

    public void OffHightScorePopup()
    {
        HighScorePopup.SetActive(false);
    }

    void ShowFinishStep()
    {
        int bestScore = EncryptedPlayerPrefs.GetInt("bestScore");

        text_FinishBestStep.text = string.Format("{0} m", bestScore.ToString());

        // Counts the finished distance up to the run's whole metres.
        StartCoroutine("Count", nowScore);
    }

    // 광고로 이어하기를 하지 않았을 때 이어하기 버튼 활성화 시킴
    void SetContinueButtons()
    {
        if (!isUseADS)
        {
            for (int i = 0; i < continueButtons.Length; i++)
                continueButtons[i].interactable = true;
        }

        else
        {
            for (int i = 0; i < continueButtons.Length; i++)
                continueButtons[i].interactable = false;
        }
    }

    /// <summary>
    /// The continue buttons drain over continueTime seconds. For example, with continueTime 5, fill
    /// drops by 0.2 per second. The first image alone decides when it ends.
    /// </summary>
    IEnumerator DecreaseTime()
    {
        if (isUseADS) yield break;

        continueAudio.enabled = true;

        // continueTime must be above 0, otherwise offset is infinite.
        float offset = 1f / continueTime;

        while (continueImages[0].fillAmount > 0)
        {
            for (int i = 0; i < continueImages.Length; i++)
            {
                continueImages[i].fillAmount -= offset * Time.deltaTime;
            }

            yield return null;
        }

        for (int i = 0; i < continueImages.Length; i++)
        {
            continueImages[i].fillAmount = 0f;
        }

        for (int i = 0; i < continueButtons.Length; i++)
        {
            continueButtons[i].interactable = false;
        }

        continueAudio.enabled = false;
    }


    void SetBtnUnityAds()
    {
        // Adds up distance across games. Once 100 m or more has built up, the second ad button is
        // shown and the total starts again from 0.
        accScore += nowScore;

        if (accScore >= 100)
        {
            accScore = 0;

            Btn_UnityAds[0].SetActive(false);
            Btn_UnityAds[1].SetActive(true);
        }

        else
        {
            Btn_UnityAds[0].SetActive(true);
            Btn_UnityAds[1].SetActive(false);
        }
    }

    public void ResetBtnUnityAds()
    {
        Btn_UnityAds[0].SetActive(true);
        Btn_UnityAds[1].SetActive(false);
    }

    /// <summary>
    /// Counts games without no-ads: load the interstitial on game 3, show it on game 5, then start
    /// over.
    /// </summary>
    void GameCountUpAndShowADS()
    {
        // 광고끄기 InAPP 구매
        if (!GetNoAds())
        {
            gameCnt++;

            if (gameCnt == 3)
            {
                // 전면 광고 Load
                admobManager.ReadyInterstitialAd();
            }

            else if (gameCnt >= 5)
            {
                gameCnt = 0;
                // 전면 광고 Show
                admobManager.ShowInterstitialAd();
            }
        }
    }

    void ShowRateUs()
    {
        bool isRated = false;

        if (PlayerPrefs.HasKey("Rated"))
        {
            if (PlayerPrefs.GetInt("Rated") == 1)
                isRated = true;
            else
                isRated = false;
        }

        // Shows the rate dialog on every game where playTime is a multiple of 7, including 0,
        // until "Rated" is 1.
        if (playerData.player.playTime % 7 == 0 && !isRated)
            captureManager.RateDialogPopUp();
    }

    void DialogPopUp()
    {
        // Pauses the game while the quit dialog is open. Only NO sets the time scale back.
        Time.timeScale = 0;
        AndroidDialog aDialog = AndroidDialog.Create("LIFT CAR", "Do you really want to quit? :(");
        aDialog.ActionComplete += OnDialogClose;
    }

    void OnDialogClose(AndroidDialogResult result)
    {
        switch(result)
        {
            case AndroidDialogResult.YES:
                Application.Quit();
                break;
            case AndroidDialogResult.NO:
                Time.timeScale = 1;
                break;
        }
    }

    /// <summary>
    /// Full reset for a new run. ContinueInit is the smaller version that keeps score and isUseADS.
    /// </summary>
    void Init()
    {
        score = 0;                                              // 점수 초기화
        nowScore = 0;                                           // 점수 초기화
        countScore = 0;                                     // Count Coroutine 번수
        distValue = 4;                                          // 4로 초기화

        isUseADS = false;
        isFeverMode = false;

        if (!isTutorial)
            text_Score.text = "TUTORIAL";

        else
            text_Score.text = "0 m";

        for (int i = 0; i < endAnimation.Length; i++)           // 게임 종료시 켜지는 바퀴 이펙트를 꺼줌
            endAnimation[i].SetActive(false);
    }

    void ContinueInit()
    {
        distValue = 4;                                          // 4로 초기화
        isFeverMode = false;

        for (int i = 0; i < endAnimation.Length; i++)// 게임 종료시 켜지는 바퀴 이펙트를 꺼줌
            endAnimation[i].SetActive(false);
    }

    void SpeedUp()
    {
        if (mainState != MainState.Play) return;

        if (isFeverMode) return;

        if (!isTutorial) return;

        ScrollSystem.instance.SpeedUpScroll();
    }

    IEnumerator Count(int target)
    {
        float duration = 1f;
        // The number counts up from countScore to target in about 1 second. For example, from 0 to
        // 300 it goes at 300 per second. The last line shows the exact nowScore.
        float offset = (target - countScore) / duration;

        while (countScore < target)
        {
            countScore += offset * Time.deltaTime;
            text_FinishNowStep.text = string.Format("{0} m", countScore.ToString("N0"));

            yield return null;
        }

        countScore = target;

        text_FinishNowStep.text = string.Format("{0} m", nowScore.ToString());
    }

    /// <summary>
    /// Fades over 1 second from sourColor to destColor, then shows the start popup.
    /// </summary>
    IEnumerator FadeIn()
    {
        fadeImage.gameObject.SetActive(true);

        float startTime = Time.time;
        while (Time.time - startTime <= 1f)
        {
            fadeImage.color = Color.Lerp(sourColor, destColor, (Time.time - startTime) / 1f);
            yield return null;
        }

        fadeImage.gameObject.SetActive(false);

        popupScript.ShowPopup();
    }

    // 인터넷 상태 체크
    bool InternetStatus()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
            return true;
        else
            return false;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Tapjoy.GetCurrencyBalance();
    }

#region Callback handler methods
    public void HandleAwardCurrencyResponse (string currencyName, int balance)
    {
        playerData.diamondCnt = balance;
        ShowDiamond();
    }
    
    public void HandleAwardCurrencyResponseFailure (string error) {
        unsentDiamond += awardDiamond;
    }
    
    public void HandleSpendCurrencyResponse (string currencyName, int balance) {
        playerData.diamondCnt = balance;
        ShowDiamond();
    }
    
    public void HandleSpendCurrencyResponseFailure (string error) {
        
    }
    
    public void HandleGetCurrencyBalanceResponse (string currencyName, int balance) {
        playerData.diamondCnt = balance;
        ShowDiamond();
    }
    
    public void HandleGetCurrencyBalanceResponseFailure (string error) {
        
    }
#endregion Callback handler methods
}
