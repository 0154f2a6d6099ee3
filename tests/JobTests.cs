/*
 * Plays the game scene through whole player actions and checks what each leaves behind: the
 * screens shown, the sounds chosen, the diamonds held, the saved preferences and the calls made to
 * the service fakes such as Tapjoy, Ads and Play. Each test begins with Load. It then alternates
 * Do, for named inputs, with Run, for seconds of play time. It reads the result through pm, s and
 * the fakes. Tests that rely on earlier saved values reload with keepSave: true.
 */
using System.Linq;
using TapjoyUnity;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the first commit, through the scene as the start builds and drives it.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void StartUp()
    {
        // Clearing and then reloading with keepSave: true leaves the saved last car, 2, as the
        // only prior state the start sees.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("lastCarNum", 2);
        Load(keepSave: true, diamonds: 7);
        Assert.True(pm.fadeImage.gameObject.activeSelf);
        Assert.False(pm.popupScript.gameObject.activeSelf);
        // Until the opening fade ends, the fade image is up and the popup hidden; by 1.1 seconds
        // they have swapped.
        Run(1.1f);
        Assert.False(pm.fadeImage.gameObject.activeSelf);
        Assert.True(pm.popupScript.gameObject.activeSelf);
        Assert.Equal("BGM", Music.clip.name);
        Assert.True(Music.isPlaying);
        Assert.Equal("7", pm.text_Diamond.text);
        Assert.Equal(2, s.charSelector.char_num);
        // With car 2 restored from the save, the picker's contents sit at x -960 and only that
        // car's showcase model is spawned.
        Assert.Equal(-960f, s.charSelector.contentsTransform.localPosition.x);
        Assert.Single(Named("02Car(Clone)"));
        Assert.True(Ads.banners.Single().IsShown);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
    }

    [Fact]
    public void PickCar()
    {
        Load();
        // Car 3 is not owned on a fresh save, so picking it offers the buy button priced 30 in
        // place of the tap-to-play text.
        Do("car 3");
        Assert.Equal("Select", Sfx.clip.name);
        Assert.True(s.charSelector.buyButton.activeSelf);
        Assert.Equal("30", s.charSelector.buyButtonText.text);
        Assert.False(s.charSelector.textTapToPlay.activeSelf);
        Run(0.6f);
        // Within 0.6 seconds the buy button's scale has settled back to 1.
        Assert.Equal(1f, s.charSelector.buyButton.transform.localScale.x, 3);

        // Marking car 2 owned directly lets the next pick show tap-to-play; the model shown before
        // it, kept as first, is knocked upward rather than just removed.
        s.playerData.player.playerCarList[2] = true;
        Rigidbody first = Named("00Car(Clone)").Single().GetComponent<Rigidbody>();
        Do("car 2");
        Assert.False(s.charSelector.buyButton.activeSelf);
        Assert.True(s.charSelector.textTapToPlay.activeSelf);
        Assert.Single(Named("02Car(Clone)"));
        Assert.NotEqual(0f, first.velocity.y);
    }

    [Fact]
    public void BuyCar()
    {
        // Buying car 26 out of 300 diamonds leaves 40, so it costs 260. Car 0 (playable from the
        // start, as StartRun shows), cars 1 to 3 and car 26 make five owned cars, which unlocks
        // CT_5 alongside BOSS_CAR.
        Load(diamonds: 300);
        for (int i = 1; i < 4; i++) s.playerData.player.playerCarList[i] = true;
        Do("car 26", "buy");
        Assert.Equal(40, Tapjoy.Balance);
        Assert.True(s.playerData.player.playerCarList[26]);
        Assert.True(s.charSelector.shopItems.transform.FindChild("Car26").FindChild("On").gameObject.activeSelf);
        Assert.Contains("true", PlayerPrefs.GetString("playerCarList"));
        Assert.Equal(new[] { "CT_5", "BOSS_CAR" }, Play.unlocked);
        Assert.True(s.charSelector.fireWork.activeSelf);
        Assert.True(s.charSelector.audioSource.isPlaying);
        // The purchase shakes the camera off y 10, and it has settled back by 0.3 seconds.
        Assert.NotEqual(10f, s.camera.localPosition.y);
        Run(0.3f);
        Assert.Equal(10f, s.camera.localPosition.y);

        // Only 40 diamonds remain, so buying car 27 fails: it stays unowned and the state is left
        // at Shop.
        Do("car 27", "buy");
        Assert.Equal(MainState.Shop, pm.mainState);
        Assert.False(s.playerData.player.playerCarList[27]);
    }

    [Fact]
    public void Shop()
    {
        Load();
        // The panel is the close button's parent; it is fully in within half a second, and it is
        // out straight after close.
        ButtonSlider panel = s.closeButton.transform.parent.GetComponent<ButtonSlider>();
        Do("shop");
        Assert.Equal(MainState.Shop, pm.mainState);
        Assert.False(pm.rankScript.activeSelf);
        Run(0.5f);
        Assert.True(panel.isShown);
        Do("close");
        Assert.Equal(MainState.Main, pm.mainState);
        Assert.True(pm.rankScript.activeSelf);
        Assert.False(panel.isShown);

        // One after another; a press while sliding is ignored.
        ButtonSlider[] end = pm.endUISliderManager.sliders;
        // Straight after the presses only the first slider is out and the fourth is not; all are
        // shown 0.5 seconds later rather than toggled back.
        Run(0.2f);
        pm.endUISliderManager.Btn_ShowAndHide();
        pm.endUISliderManager.Btn_ShowAndHide();
        Assert.True(end[0].isShown);
        Assert.False(end[3].isShown);
        Run(0.5f);
        Assert.True(end.All(b => b.isShown));
    }

    [Fact]
    public void StartRun()
    {
        Load();
        // An unowned car cannot start a run: tapping with car 3 leaves the state at Main, while
        // car 0 moves to Play and is saved as lastCarNum.
        Do("car 3", "tap");
        Assert.Equal(MainState.Main, pm.mainState);
        Do("car 0", "tap");
        Assert.Equal(MainState.Play, pm.mainState);
        Assert.Equal(0, PlayerPrefs.GetInt("lastCarNum"));
        // The run's car is put under the object named Car, with its health bar and line renderers
        // on, three road sections placed, lamps spawned and the banner hidden.
        Assert.Equal("Car", Car.transform.parent.name);
        Assert.True(s.playerScript.healthBar.gameObject.activeSelf);
        Assert.True(s.playerScript.lineRenderers.activeSelf);
        Assert.NotEqual(Vector3.zero.y, s.playerScript.lineRenderers.GetComponentsInChildren<LineRenderer>()[0].GetPosition(0).y);
        Assert.Equal(3, s.scrollSystem.GetComponentsInChildren<LevelSection>().Length);
        Assert.NotEmpty(Named("49Lamp(Clone)"));
        Assert.False(Ads.banners.Single().IsShown);
        Assert.Equal("Start", Sfx.clip.name);
        Assert.False(pm.tutorialManager.activeSelf);
    }

    [Fact]
    public void Tutorial()
    {
        // With the tutorial not done, the first tap opens it and the score reads TUTORIAL; two
        // seconds of play don't turn that into a distance.
        Load(tutorialDone: false);
        Do("tap");
        Assert.True(pm.tutorialManager.activeSelf);
        Assert.Equal("TUTORIAL", pm.text_Score.text);
        Run(2f);
        Assert.Equal("TUTORIAL", pm.text_Score.text);
        // Each tap steps the level 2, 3 and back to 1; completing that cycle closes the tutorial,
        // saves isTutorial as 1 and opens the start message and touch input.
        Do("tap");
        Assert.Equal(2, Level);
        Do("tap", "tap");
        Assert.Equal(1, Level);
        Assert.False(pm.tutorialManager.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("isTutorial"));
        Assert.True(pm.startMSG.activeSelf);
        Assert.True(pm.touchManager.activeSelf);
        Run(1f);
        // These tests put about 4 m on each second at the starting speed of 30: 1 s gives 4 m
        // here, 3 s give 12 m, and 9.5 s give 37 to 39 m.
        Assert.Equal("4 m", pm.text_Score.text);
    }

    [Fact]
    public void LiftCar()
    {
        Load();
        // The first tap starts the run, so lifting begins with the second tap. The collider centre
        // goes to y 3, then 6, then back to 0, and the health bar rises by the same 3 as the car.
        Do("tap");
        float barY = s.playerScript.healthBar.transform.position.y;
        Do("tap");
        Assert.Equal(3f, Car.GetComponent<BoxCollider>().center.y);
        Assert.Equal("Jump1_2", s.playerScript.animator.triggered.Last());
        Assert.Equal(barY + 3f, s.playerScript.healthBar.transform.position.y, 3);
        Assert.Equal("Jump", Sfx.clip.name);
        Do("tap");
        Assert.Equal(6f, Car.GetComponent<BoxCollider>().center.y);
        Do("tap");
        Assert.Equal(0f, Car.GetComponent<BoxCollider>().center.y);
        Assert.Equal("Jump3_1", s.playerScript.animator.triggered.Last());
    }

    [Fact]
    public void DistanceAndSpeedUp()
    {
        Load();
        Do("tap");
        // Speed holds at 30 through 9.5 seconds and has risen to 31.5 by 10.1 seconds.
        Run(9.5f);
        Assert.Equal(30f, s.scrollSystem.zSpeed);
        Assert.InRange(int.Parse(pm.text_Score.text.Split(' ')[0]), 37, 39);
        Run(0.6f);
        Assert.Equal(31.5f, s.scrollSystem.zSpeed, 3);
    }

    [Fact]
    public void RoadScroll()
    {
        Load();
        Do("tap");
        // Over one second at speed 30, the first section and the scenery move 30 back, the
        // left-hand cars move more than that, and the road texture offset leaves zero.
        Transform first = s.scrollSystem.firstSectionTransform, scenery = Named("Scenery")[0].transform, left = Named("LeftCar")[0].transform;
        float firstZ = first.position.z, sceneryZ = scenery.position.z, leftZ = left.position.z;
        Run(1f);
        Assert.Equal(firstZ - 30f, first.position.z, 1);
        Assert.Equal(sceneryZ - 30f, scenery.position.z, 1);
        Assert.True(left.position.z < leftZ - 30f);
        Assert.NotEqual(0f, s.roadMaterial.GetTextureOffset("_MainTex").x);

        // The first placed section passes -90, completes, and a new one comes 180 ahead.
        LevelSection nearest = s.scrollSystem.GetComponentsInChildren<LevelSection>().OrderBy(l => l.transform.position.z).First();
        Run(7f);
        Assert.True(nearest.isCompleted);
        Assert.False(nearest.gameObject.activeSelf);
        Assert.Equal(3, s.scrollSystem.GetComponentsInChildren<LevelSection>().Length);
    }

    [Fact]
    public void PickUpItems()
    {
        Load();
        // Each pickup adds to the shown diamonds, a diamond 1 and a cake 2 (1 to 3), and spawns
        // its effect; the diamond effect sits 3 to the right of the car.
        Do("tap", "item diamond");
        Assert.Equal("1", pm.text_Diamond.text);
        Assert.Equal("Diamond", Sfx.clip.name);
        GameObject effect = Named("39DiamondEffect").Single();
        Assert.Equal(Car.transform.position.x + 3f, effect.transform.position.x);
        Do("item cake");
        Assert.Equal("3", pm.text_Diamond.text);
        Assert.Equal("Get", Sfx.clip.name);
        Assert.Single(Named("41CakeEffect"));
        // The nitro starts fever mode and its own item object is gone, so the ItemScript count
        // drops by one.
        int items = Object.FindObjectsOfType<ItemScript>().Length;
        Do("item nitro");
        Assert.True(pm.isFeverMode);
        Assert.Single(Named("42NitroEffect"));
        Assert.Equal(items - 1, Object.FindObjectsOfType<ItemScript>().Length);
    }

    [Fact]
    public void Fever()
    {
        Load();
        // A hit costs a heart (3 to 2). A nitro a second later refills it to 3 and triples the
        // speed to 90, and four hits during the fever change neither health nor state.
        Do("tap", "hit car");
        Assert.Equal(2, s.playerScript.health);
        Run(1f);
        Do("item nitro");
        Assert.Equal(3, s.playerScript.health);
        Assert.Equal(90f, s.scrollSystem.zSpeed);
        Assert.True(s.soundManager.feverTime.isPlaying);
        Assert.True(pm.lineEff.activeSelf);
        Assert.True(Car.GetComponent<BackSmoke>().backSmokes[1].activeSelf);
        Do("hit car", "hit car", "hit car", "hit car");
        Assert.Equal(MainState.Play, pm.mainState);
        Assert.Equal(3, s.playerScript.health);
        Run(1f);
        Assert.Equal("12 m", pm.text_Score.text);
        // Three seconds after the nitro the speed and smoke are back to normal, but the fever flag
        // clears only within the fourth second.
        Run(2f);
        Assert.Equal(30f, s.scrollSystem.zSpeed);
        Assert.True(Car.GetComponent<BackSmoke>().backSmokes[0].activeSelf);
        Assert.True(pm.isFeverMode);
        Run(1f);
        Assert.False(pm.isFeverMode);
    }

    [Fact]
    public void Crash()
    {
        Load();
        // The car that was hit is knocked away: its collider is disabled, its body gets upward
        // velocity, and a spark appears. The third hit, a lamp, takes the last heart, which stops
        // the road and shows end animation 1.
        Do("tap", "hit car");
        Assert.Equal(2, s.playerScript.health);
        Collider knocked = Object.FindObjectsOfType<Collider>().First(c => !c.enabled);
        Assert.NotEqual(0f, knocked.attachedRigidbody.velocity.y);
        Assert.Equal("Smash", Sfx.clip.name);
        Assert.Single(Named("43Spark"));
        Do("hit car", "hit lamp");
        Assert.Equal(MainState.Delay, pm.mainState);
        Assert.True(s.playerScript.smoke.activeSelf);
        Assert.Equal(0f, s.scrollSystem.zSpeed);
        Assert.True(pm.endAnimation[1].activeSelf);
    }

    [Fact]
    public void GameOverShowsTheFinish()
    {
        Load();
        // Ten seconds at 30 give 40 m, which becomes the best score and unlocks DIST_20. The
        // finish also counts as game one in playTime.
        Do("tap");
        Run(10f);
        Do("item diamond");
        CrashOut();
        Assert.Equal(1, PlayerPrefs.GetInt("playTime"));
        Assert.Equal(40, EncryptedPlayerPrefs.GetInt("bestScore"));
        Assert.Equal("40 m", pm.text_FinishBestStep.text);
        Run(0.5f);
        // The high-score popup shows within 0.5 s while the state is still Delay. By a further 1.1
        // s the Finish state has come, with the run's diamond in the balance, the banner back and
        // the continue timer already draining.
        Assert.True(pm.HighScorePopup.activeSelf);
        Assert.Equal(MainState.Delay, pm.mainState);
        Run(1.1f);
        Assert.Equal("40 m", pm.text_FinishNowStep.text);
        Assert.Equal(MainState.Finish, pm.mainState);
        Assert.Equal(1, Tapjoy.Balance);
        Assert.True(Ads.banners.Single().IsShown);
        Assert.True(pm.continueButtons.All(b => b.interactable));
        Assert.True(pm.continueImages[0].fillAmount < 1f);
        Assert.Equal(40, Play.scores["DISTANCE"]);
        Assert.Equal(new[] { "DIST_20" }, Play.unlocked);

        // Offline at a finish, the run's diamond is credited at the next one.
        Application.internetReachability = NetworkReachability.NotReachable;
        Do("restart", "item diamond");
        GameOver();
        // Balance trace: still 1 after the offline finish, 2 after the next online one.
        Assert.Equal(1, Tapjoy.Balance);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Do("restart");
        GameOver();
        Assert.Equal(2, Tapjoy.Balance);
    }

    [Fact]
    public void Restart()
    {
        Load();
        // A restart goes straight to Play with 0 m, full health of 3 and the first section back at
        // z 30.
        PlayToFinish(3f);
        Do("restart");
        Assert.Equal(MainState.Play, pm.mainState);
        Assert.Equal("0 m", pm.text_Score.text);
        Assert.Equal(3, s.playerScript.health);
        Assert.Equal(30f, s.scrollSystem.firstSectionTransform.position.z, 0);
    }

    [Fact]
    public void ContinueWithDiamonds()
    {
        Load(diamonds: 60);
        // Continuing costs 50 diamonds (60 to 10) and keeps the 12 m already driven, which then
        // grow by 4 m a second.
        PlayToFinish(3f);
        Do("continue");
        Assert.Equal(MainState.Play, pm.mainState);
        Assert.Equal(10, Tapjoy.Balance);
        Assert.Equal("12 m", pm.text_Score.text);
        Run(1f);
        Assert.Equal("16 m", pm.text_Score.text);
    }

    [Fact]
    public void ContinueAfterVideo()
    {
        Load();
        PlayToFinish(3f);
        // A video continue costs nothing: the balance stays 0 and the 12 m are kept.
        Do("video continue");
        Assert.Equal(MainState.Play, pm.mainState);
        Assert.Equal(0, Tapjoy.Balance);
        Assert.Equal("12 m", pm.text_Score.text);
    }

    [Fact]
    public void RewardedVideos()
    {
        Load();
        // Video 10 credits 10 diamonds and drops 10 oil objects. With the second ad button shown
        // instead, video 20 adds 20 more of each (30 in all) and brings the first button back.
        Do("video 10");
        Assert.Equal(10, Named("Oil(Clone)").Length);
        Assert.Equal(10, Tapjoy.Balance);
        pm.Btn_UnityAds[0].SetActive(false);
        pm.Btn_UnityAds[1].SetActive(true);
        Do("video 20");
        Assert.Equal(30, Named("Oil(Clone)").Length);
        Assert.Equal(30, Tapjoy.Balance);
        Assert.True(pm.Btn_UnityAds[0].activeSelf);
        // A video reported as not finished credits nothing, and the next tap clears the oil.
        AdColony.OnVideoFinished(false);
        Assert.Equal(30, Tapjoy.Balance);
        Do("tap");
        Assert.Empty(Named("Oil(Clone)"));
    }

    [Fact]
    public void Home()
    {
        Load();
        // Going home removes the run's car and sections, brings back the showcase car and blocks
        // touch input until, within 2 seconds, it is on again. A new run then moves the scenery 15
        // in 0.5 s at speed 30.
        PlayToFinish();
        Do("home");
        Assert.Equal(MainState.Main, pm.mainState);
        Assert.Null(Car);
        Assert.Empty(s.scrollSystem.GetComponentsInChildren<LevelSection>());
        Assert.Single(Named("00Car(Clone)"));
        Assert.False(pm.touchManager.activeSelf);
        Run(2f);
        Assert.True(pm.touchManager.activeSelf);
        Do("tap");
        Transform scenery = Named("Scenery").Single().transform;
        float z = scenery.position.z;
        Run(0.5f);
        Assert.Equal(z - 15f, scenery.position.z, 1);
    }

    [Fact]
    public void AdsAndNoAds()
    {
        Load();
        // After no-ads is bought the banner is gone, both now and after a reload. Five full games
        // then neither load nor show an interstitial, where RuleTests expects one loaded by game
        // three.
        Ads.RequestInApp("no_ads");
        Assert.Equal(SA.Common.Data.GADInAppResolution.RESOLUTION_SUCCESS, Ads.resolutions.Single());
        pm.SetNoAds();
        Assert.Empty(Ads.banners);
        Assert.True(pm.GetNoAds());
        Load(keepSave: true);
        Assert.Empty(Ads.banners);
        for (int i = 0; i < 5; i++) { Do("tap"); GameOver(); Do("restart"); }
        Assert.False(Ads.interstitialLoaded);
        Assert.Equal(0, Ads.interstitialsShown);
    }

    [Fact]
    public void AchievementsAndLeaderboard()
    {
        Load();
        // Calling the checks directly with values at or past every threshold unlocks each listed
        // achievement in this order; a submitted score goes straight to the DISTANCE board.
        AchieveManager a = pm.achieveManager;
        a.CheckDistance(199);
        a.CheckPlayTime(500);
        a.CheckGetCarCount(10);
        a.CrachCnt(10);
        Assert.Equal(new[] { "DIST_20", "DIST_50", "DIST_100", "PLAYTIME_50", "PLAYTIME_500", "CT_5", "CT_10", "CRASH_10" }, Play.unlocked);
        pm.gpgsManager.SubmitScore(123);
        Assert.Equal(123, Play.scores["DISTANCE"]);
    }

    [Fact]
    public void SavedData()
    {
        Load(diamonds: 50);
        // After buying car 4, playing one game and reloading, car 4 is still owned and counts as
        // the second car with car 0. One game is recorded, and car 4 is selected.
        Do("car 4", "buy", "tap");
        GameOver();
        Load(keepSave: true);
        Assert.True(s.playerData.player.playerCarList[4]);
        Assert.Equal(2, s.playerData.PlayerCarCount());
        Assert.Equal(1, s.playerData.player.playTime);
        Assert.Equal(4, s.charSelector.char_num);
    }

    [Fact]
    public void Sound()
    {
        Load();
        // PlaySfx takes an index, a name or a clip: index 7 and the name Jump pick those clips,
        // sounds[2] is Select, and index 1 starts the feverTime source.
        SoundManager.PlaySfx(7);
        Assert.Equal("Smash", Sfx.clip.name);
        SoundManager.PlaySfx("Jump");
        Assert.Equal("Jump", Sfx.clip.name);
        SoundManager.PlaySfx(s.soundManager.sounds[2]);
        Assert.Equal("Select", Sfx.clip.name);
        SoundManager.PlaySfx(1);
        Assert.True(s.soundManager.feverTime.isPlaying);

        // Each toggle flips its sound and its icon. Music off stops the music, and sound off
        // silences both the effects and the picker's audio. Toggling both again restores them, and
        // UnpauseMusic resumes music paused outside the toggles.
        Do("music");
        Assert.False(Music.isPlaying);
        Assert.Equal("MusicOff", s.soundManager.musicImage.sprite.name);
        Do("sound");
        Assert.Equal(0f, Sfx.volume);
        Assert.Equal(0f, s.charSelector.audioSource.volume);
        Assert.Equal("SoundOff", s.soundManager.soundImage.sprite.name);
        Do("music", "sound");
        Assert.True(Music.isPlaying);
        Assert.Equal(1f, Sfx.volume);
        Music.Pause();
        SoundManager.UnpauseMusic();
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void QuitDialog()
    {
        Load();
        // Back during a run opens the LIFT CAR dialog and sets timeScale to 0 within a second, so
        // the distance stops growing. No sets it back to 1, and Yes on a second dialog quits.
        Do("tap", "back");
        Run(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("LIFT CAR", AndroidDialog.open.Single().title);
        string distance = pm.text_Score.text;
        Run(1f);
        Assert.Equal(distance, pm.text_Score.text);
        Do("no");
        Assert.Equal(1f, Time.timeScale);
        Do("back");
        Run(0.1f);
        Do("yes");
        Assert.True(Application.quit);
    }

    [Fact]
    public void RateDialog()
    {
        Load();
        // With six games saved, this run's finish is the seventh, which opens the rate dialog; Yes
        // opens the store link and saves Rated as 1.
        PlayerPrefs.SetInt("playTime", 6);
        Load(keepSave: true);
        PlayToFinish();
        Assert.Equal("RATE US", AndroidDialog.open.Single().title);
        Do("yes");
        Assert.Equal(s.playManager.captureManager.storeURL, Application.openedURL);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
    }

    [Fact]
    public void PopupsAndFades()
    {
        Load();
        PlayToFinish();
        // The popup input closes the high-score popup. The white transition is above 0.9 alpha at
        // 0.1 s and has faded to 0 by 0.5 s.
        Do("popup");
        Assert.False(pm.HighScorePopup.activeSelf);
        UnityEngine.UI.Image white = pm.whiteTransition.GetComponent<UnityEngine.UI.Image>();
        pm.whiteTransition.FadeStart();
        Run(0.1f);
        Assert.True(white.color.a > 0.9f);
        Run(0.4f);
        Assert.Equal(0f, white.color.a);
    }

    [Fact]
    public void Decorations()
    {
        Load();
        Do("tap");
        // By 20 seconds the dinosaur is out with its sound playing, under z 100, and it shakes the
        // camera. 3.4 s later it is hidden again.
        Run(20f);
        Assert.True(s.dino.dino.gameObject.activeSelf);
        Assert.True(s.dino.GetComponent<AudioSource>().isPlaying);
        Assert.True(s.dino.dino.position.z < 100f);
        Run(0.4f);
        Assert.NotEqual(10f, s.camera.localPosition.y);
        Run(3f);
        Assert.False(s.dino.dino.gameObject.activeSelf);

        // The decoration swings between 0 and 10 degrees and scales between 1 and 1.2, changing
        // within half a second.
        float angle = s.decoration.localRotation.eulerAngles.z;
        Run(0.5f);
        Assert.NotEqual(angle, s.decoration.localRotation.eulerAngles.z);
        Assert.InRange(s.decoration.localRotation.eulerAngles.z, 0f, 10f);
        Assert.InRange(s.decoration.localScale.x, 1f, 1.2f);

        // The camera keeps its offset to the car.
        Vector3 cam = s.camera.position;
        Car.transform.FindChild("Body").localPosition = new Vector3(0f, 3f, 0f);
        // Raising the body to y 3 lifts the camera by 2 within 0.1 s.
        Run(0.1f);
        Assert.Equal(cam.y + 2f, s.camera.position.y, 3);
    }

    [Fact]
    public void Pool()
    {
        Load();
        Do("tap");
        // Car 5 is taken from the scene, or from the pool if none is spawned, and tipped 90
        // degrees so that the reset on reuse shows.
        GameObject car = Named("05Car(Clone)").FirstOrDefault() ?? ObjectPool.current.GetObject(5);
        car.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
        // The return wall's trigger switches the car off and parents it under the pool, and the
        // pool then hands back that same object.
        s.returnWall.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Assert.False(car.activeSelf);
        Assert.Equal(ObjectPool.current.transform, car.transform.parent);
        Run(0.1f);
        GameObject reused = ObjectPool.current.GetObject(5);
        Assert.Same(car, reused);
        reused.SetActive(true);
        // Reactivation clears the tilt and keeps the body kinematic for a moment before physics
        // resumes; switching it off makes it kinematic again.
        Assert.Equal(0f, reused.transform.rotation.eulerAngles.z);
        Assert.True(reused.GetComponent<Rigidbody>().isKinematic);
        Run(0.1f);
        Assert.False(reused.GetComponent<Rigidbody>().isKinematic);
        reused.SetActive(false);
        Run(0.1f);
        Assert.True(reused.GetComponent<Rigidbody>().isKinematic);

        GameObject truck = ObjectPool.current.GetObject(30);
        truck.SetActive(true);
        // The dump truck at pool index 30 spawns dirt at x 3 when it collides, though the contact
        // point given has x 0, and it plays its own sound.
        truck.SendMessage("OnCollisionEnter", new Collision(s.returnWall.GetComponent<Collider>(), new Vector3(0f, 0f, -30f)));
        Assert.Equal(3f, Named("40Dirt").Single().transform.position.x);
        Assert.Equal("DumpTruck", Sfx.clip.name);
    }

    [Fact]
    public void Currency()
    {
        Load();
        // Spending 30 out of 20 is refused and 20 stays; spending 5 leaves 15.
        Tapjoy.AwardCurrency(20);
        Assert.Equal("20", pm.text_Diamond.text);
        Tapjoy.SpendCurrency(30);
        Assert.Equal("20", pm.text_Diamond.text);
        Tapjoy.SpendCurrency(5);
        Assert.Equal("15", pm.text_Diamond.text);
        // The cake shows 17 during the run, but pausing and resuming shows the held balance of 15,
        // in line with GameOverShowsTheFinish, where run pickups reach the balance at the finish.
        Do("tap", "item cake");
        Assert.Equal("17", pm.text_Diamond.text);
        Do("pause", "resume");
        Assert.Equal("15", pm.text_Diamond.text);
    }
}
