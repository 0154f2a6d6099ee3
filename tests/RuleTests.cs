/*
 * Checks the rules beneath the player actions. These are the state guards that ignore calls in the
 * wrong state, and limits such as the fifty-diamond continue, the speed cap and the picker's
 * clamp. They also cover game counters for ads and the rate dialog, the save formats, the section
 * layout and pooling. Tests use the same scene helpers as JobTests, and several call game methods
 * directly to reach branches that no input reaches.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TapjoyUnity;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void StateGuardsRefuseASecondPressAndTheWrongState()
    {
        Load();
        Do("tap");
        GameObject car = Car;
        // While a run is on, starting, restarting, continuing and going home are all ignored; the
        // state stays Play and the same car object remains.
        pm.GameStart();
        Assert.Same(car, Car);
        pm.GameRestart();
        pm.ContinueStart(false);
        pm.Home();
        Assert.Equal(MainState.Play, pm.mainState);
        Assert.Same(car, Car);

        CrashOut();
        // After the crash, a second GameOver neither shows the lamp animation nor counts another
        // game, and fever, restart, home and a video continue are all refused in Delay.
        pm.GameOver("Lamp");
        Assert.False(pm.endAnimation[1].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("playTime"));
        pm.FeverMode();
        Assert.False(pm.isFeverMode);
        pm.GameRestart();
        pm.Home();
        Do("video continue");
        Assert.Equal(MainState.Delay, pm.mainState);

        // A GameOver forced while in the Fever state leaves the state at Fever.
        pm.mainState = MainState.Fever;
        pm.GameOver("Car");
        Assert.Equal(MainState.Fever, pm.mainState);
    }

    [Fact]
    public void ASecondNitroDoesNotStretchTheFever()
    {
        Load();
        // A second nitro two seconds in doesn't restart the clock: 3.1 s after the first, the
        // speed is back to 30.
        Do("tap", "item nitro");
        Run(2f);
        Do("item nitro");
        Run(1.1f);
        Assert.Equal(30f, s.scrollSystem.zSpeed);
    }

    [Fact]
    public void ContinueWithDiamondsNeedsFiftyAndComesOnce()
    {
        // 49 diamonds, one short of 50, leave the state at Finish and the balance untouched.
        Load(diamonds: 49);
        PlayToFinish();
        Do("continue");
        Assert.Equal(MainState.Finish, pm.mainState);
        Assert.Equal(49, Tapjoy.Balance);

        // After one video continue, the next finish turns both continue buttons off and empties
        // the timer, so even 149 diamonds can't continue.
        Do("video continue");
        GameOver();
        Assert.True(pm.continueButtons.All(b => !b.interactable));
        Assert.Equal(0f, pm.continueImages[0].fillAmount);
        Tapjoy.AwardCurrency(100);
        Do("continue");
        Assert.Equal(MainState.Finish, pm.mainState);
    }

    [Fact]
    public void TheContinueTimerRunsOut()
    {
        Load(diamonds: 100);
        PlayToFinish();
        // The continue timer runs about 5 seconds with its sound on; by 5.1 s the buttons are off,
        // the fill is 0 and the sound is disabled.
        Assert.True(pm.continueAudio.enabled);
        Run(5.1f);
        Assert.True(pm.continueButtons.All(b => !b.interactable));
        Assert.Equal(0f, pm.continueImages[0].fillAmount);
        Assert.False(pm.continueAudio.enabled);
        Do("continue");
        Assert.Equal(MainState.Finish, pm.mainState);
    }

    [Theory]
    [InlineData("car", 0)]
    [InlineData("tunnel", 2)]
    public void TheLastHeartEndsTheRunWithWhatWasHit(string kind, int animation)
    {
        Load();
        // Two car hits and then a third of the given kind end the run, and only that kind's end
        // animation shows: 0 for a car, 2 for a tunnel, and 1 for a lamp, as Crash shows.
        Do("tap", "hit car", "hit car", "hit " + kind);
        Assert.Equal(MainState.Delay, pm.mainState);
        Assert.True(pm.endAnimation[animation].activeSelf);
        Assert.Equal(1, pm.endAnimation.Count(a => a.activeSelf));
    }

    [Fact]
    public void OilPuddlesAreDrivenThrough()
    {
        Load();
        Do("tap");
        // Hitting an emitted oil puddle costs no heart and makes no spark.
        s.oilEmitter.EmitOil(1);
        Do("hit oil");
        Assert.Equal(3, s.playerScript.health);
        Assert.Empty(Named("43Spark"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void ARestartPutsTheCarBackToLevelOne(int taps)
    {
        Load();
        // taps counts the finished games before the restart. Either way the car starts back at
        // level 1 (collider centre 0), and one tap takes it to 2.
        Do("tap");
        for (int i = 0; i < taps; i++) PlayToFinish();
        Do("restart");
        Assert.Equal(0f, Car.GetComponent<BoxCollider>().center.y);
        Do("tap");
        Assert.Equal(2, Level);
    }

    [Fact]
    public void SpeedUpStopsAtItsMaximumAndARestartStartsSlowAgain()
    {
        Load();
        Do("tap");
        // Twenty speed-ups stop at 60. A video continue keeps that speed, and a restart brings it
        // back to 30.
        for (int i = 0; i < 20; i++) s.scrollSystem.SpeedUpScroll();
        Assert.Equal(60f, s.scrollSystem.zSpeed);
        GameOver();
        Do("video continue");
        Assert.Equal(60f, s.scrollSystem.zSpeed);
        GameOver();
        Do("restart");
        Assert.Equal(30f, s.scrollSystem.zSpeed);
    }

    [Fact]
    public void TheRoadGoesOnPastTheReshuffle()
    {
        // More sections than the fifteen a round uses; the reshuffle comes at about 42 s.
        Load(sections: 16);
        // After 43 s, two or three sections are placed, one in (-90, 0] by the car and all within
        // -90 to 180, and each still moves over 10 in half a second.
        Do("tap");
        Run(43f);
        LevelSection[] placed = s.scrollSystem.GetComponentsInChildren<LevelSection>();
        Assert.InRange(placed.Length, 2, 3);
        Assert.Contains(placed, l => l.transform.position.z > -90f && l.transform.position.z <= 0f);
        Assert.All(placed, l => Assert.InRange(l.transform.position.z, -90f, 180f));
        float[] z = placed.Select(l => l.transform.position.z).ToArray();
        Run(0.5f);
        Assert.All(placed.Zip(z), p => Assert.True(p.First.transform.position.z < p.Second - 10f));
    }

    [Fact]
    public void SectionCodesPlaceTheirObjectsAndReBatchPutsThemBack()
    {
        Load();
        LevelSection section = s.scrollSystem.transform.FindChild("Section0").GetComponent<LevelSection>();
        section.Generate(0f);
        Transform right = section.transform.FindChild("Right");
        float[] z = right.GetComponentsInChildren<Transform>().Skip(1).Where(t => t.parent == right).Select(t => t.localPosition.z).ToArray();
        // Codes 1, 2, 3, 5 (two), 6, 7, 8 and 9 on the right; code 4, the tunnel, on the section.
        Assert.Equal(new[] { -36f, -22.5f, -18f, 0f, 0f, 9f, 18f, 27f, 40.5f }, z);
        Transform tunnel = section.transform.GetComponentsInChildren<Transform>().Single(t => t.name.StartsWith("50"));
        Assert.Equal(-8.5f, tunnel.localPosition.z);

        Transform car = right.GetComponentsInChildren<Transform>().First(t => t.name.EndsWith("Car(Clone)"));
        GameObject diamond = right.GetComponentsInChildren<ItemScript>().First().gameObject;
        // Regenerating at 200 moves the section to z 200, puts the displaced car back at -36 and
        // switches the taken diamond on again.
        car.localPosition = new Vector3(0f, 0f, 99f);
        diamond.SetActive(false);
        section.Generate(200f);
        Assert.Equal(-36f, car.localPosition.z);
        Assert.True(diamond.activeSelf);
        Assert.Equal(200f, section.transform.position.z);
    }

    [Fact]
    public void ThePickerClampsAndShowsTheLastCarWhereItReadsIt()
    {
        Load();
        // Picks out of range are clamped: 40 to the last car, CarCount - 1, and -3 to 0.
        Do("car 40");
        Assert.Equal(Scene.CarCount - 1, s.charSelector.char_num);
        Do("car -3");
        Assert.Equal(0, s.charSelector.char_num);
        // For every saved lastCarNum, SetLastCar returns it and the picker shows it after one
        // frame.
        for (int n = 0; n < Scene.CarCount; n++)
        {
            PlayerPrefs.SetInt("lastCarNum", n);
            Assert.Equal(n, s.charSelector.scrollRectSnap.SetLastCar());
            Run(Engine.FrameTime);
            Assert.Equal(n, s.charSelector.char_num);
        }
    }

    [Fact]
    public void TheToyCarsAreKeptToAboutTen()
    {
        Load();
        s.playerData.player.playerCarList[1] = true;
        // Sixteen picks alternating cars 1 and 0 each spawn a showcase model, yet after 0.1 s only
        // 10 or 11 remain.
        for (int i = 0; i < 8; i++) Do("car 1", "car 0");
        Run(0.1f);
        Assert.InRange(Named("00Car(Clone)").Length + Named("01Car(Clone)").Length, 10, 11);
    }

    [Fact]
    public void OnlyANewRecordShowsThePopupAndAnEditedBestCountsForNothing()
    {
        Load();
        // The first finish is a record and shows the popup. The next, after 5 s, makes the best 20
        // m (5 s at 4 m a second). The third, ended straight away, is no record and shows none.
        PlayToFinish();
        Assert.True(pm.HighScorePopup.activeSelf);
        Do("popup", "restart");
        Run(5f);
        GameOver();
        Do("popup", "restart");
        GameOver();
        Assert.False(pm.HighScorePopup.activeSelf);
        Assert.Equal("20 m", pm.text_FinishBestStep.text);

        // Writing 500 under the plain bestScore key makes EncryptedPlayerPrefs read 0, not 500.
        PlayerPrefs.SetInt("bestScore", 500);
        Assert.Equal(0, EncryptedPlayerPrefs.GetInt("bestScore"));
    }

    [Fact]
    public void TheSecondAdButtonComesAfterAHundredMetres()
    {
        Load();
        // Twenty seconds stay under 100 m, so the second ad button stays hidden. The next game,
        // 5.1 s at about 4 m a second, takes the metres of both games past 100, and the button
        // shows in place of the first. The game after that hides it again.
        PlayToFinish(20f);
        Assert.False(pm.Btn_UnityAds[1].activeSelf);
        Do("restart");
        Run(5.1f);
        GameOver();
        Assert.True(pm.Btn_UnityAds[1].activeSelf);
        Assert.False(pm.Btn_UnityAds[0].activeSelf);
        Do("restart");
        GameOver();
        Assert.False(pm.Btn_UnityAds[1].activeSelf);
    }

    [Fact]
    public void TheInterstitialLoadsOnTheThirdGameAndShowsOnTheFifth()
    {
        Load();
        Do("tap");
        // The interstitial is loaded after games 3 and 4, and at game 5 it is shown and no longer
        // loaded, one showing in all.
        for (int game = 1; game <= 5; game++)
        {
            GameOver();
            Assert.Equal(game >= 3 && game < 5, Ads.interstitialLoaded);
            Do("restart");
        }
        Assert.Equal(1, Ads.interstitialsShown);
    }

    [Fact]
    public void TheRateDialogComesEverySeventhGameUntilRated()
    {
        Load();
        // playTime 12 becomes 13 at this finish and no dialog comes; 14, a multiple of seven,
        // opens it, and No leaves Rated unset. At 21 with Rated saved, no dialog comes.
        PlayerPrefs.SetInt("playTime", 12);
        Load(keepSave: true);
        PlayToFinish();
        Assert.Empty(AndroidDialog.open);
        Do("restart");
        GameOver();
        Do("no");
        Assert.False(PlayerPrefs.HasKey("Rated"));
        PlayerPrefs.SetInt("playTime", 20);
        PlayerPrefs.SetInt("Rated", 1);
        Load(keepSave: true);
        PlayToFinish();
        Assert.Empty(AndroidDialog.open);
    }

    [Fact]
    public void EachAchievementUnlocksAtItsThreshold()
    {
        Load();
        AchieveManager a = pm.achieveManager;
        // Each row gives a check, its thresholds in order and the index in archieves of its first
        // achievement. In the car-type row, n marks cars 26 up to n - 1 as owned, so 27 owns car
        // 26 alone.
        var checks = new (Action<int> check, int[] thresholds, int first)[]
        {
            (a.CheckDistance, new[] { 20, 50, 100, 200, 300, 400, 500, 600 }, 0),
            (a.CheckPlayTime, new[] { 50, 500, 5000 }, 8),
            (a.CheckGetCarCount, new[] { 5, 10, 20 }, 11),
            (a.CrachCnt, new[] { 10 }, 17),
            (n => a.CheckGetCarType(Enumerable.Range(0, Scene.CarCount).Select(i => i >= 26 && i < n).ToArray()), new[] { 27, 28, 29 }, 14),
        };
        foreach (var c in checks)
            for (int k = 0; k < c.thresholds.Length; k++)
            {
                // One below threshold k, only the k lower achievements unlock (CheckDistance at 49
                // unlocks DIST_20 alone). At the threshold, the last one unlocked is
                // archieves[first + k].
                Play.unlocked.Clear();
                c.check(c.thresholds[k] - 1);
                Assert.Equal(k, Play.unlocked.Count);
                c.check(c.thresholds[k]);
                Assert.Equal(a.archieves[c.first + k], Play.unlocked.Last());
            }
    }

    [Fact]
    public void AnOldBinarySaveLoadsAndOtherTypesAreRefused()
    {
        Load();
        // A Player written with BinaryFormatter and Base64 under playerCarList loads on reload
        // with car 5 owned and car 0 not.
        var old = new PlayerData.Player { playerCarList = new bool[Scene.CarCount], playTime = 3 };
        old.playerCarList[5] = true;
        PlayerPrefs.SetString("playerCarList", Binary(old));
        Load(keepSave: true);
        Assert.True(s.playerData.player.playerCarList[5]);
        Assert.False(s.playerData.player.playerCarList[0]);

        // Any other type stored in the same place makes LoadCarList throw SerializationException.
        PlayerPrefs.SetString("playerCarList", Binary(new System.Collections.Generic.List<int> { 1 }));
        Assert.Throws<SerializationException>(() => s.playerData.LoadCarList());
    }

    static string Binary(object graph)
    {
        var stream = new MemoryStream();
        new BinaryFormatter().Serialize(stream, graph);
        return Convert.ToBase64String(stream.ToArray());
    }

    [Fact]
    public void NoAdsBoughtAfterACarSurvivesARestart()
    {
        Load(diamonds: 10);
        // Both the bought car and no-ads survive the reload, and no banner comes back.
        Do("car 1", "buy");
        pm.SetNoAds();
        Load(keepSave: true);
        Assert.True(pm.GetNoAds());
        Assert.True(s.playerData.player.playerCarList[1]);
        Assert.Empty(Ads.banners);
    }

    [Fact]
    public void OnlyPooledNamesGoBackToThePool()
    {
        Load();
        Do("tap");
        // The player's own car hitting the return wall stays active, since it is not a pooled
        // object.
        s.returnWall.gameObject.SendMessage("OnTriggerEnter", Car.GetComponent<Collider>());
        Assert.True(Car.activeSelf);
    }
}
