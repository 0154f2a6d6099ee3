// The start: does the engine's part. It loads the scene, runs frames at 60 a second of game time and
// turns typed commands into the player's presses and the engine's contacts, then prints what the
// screen shows and what the stand-ins received.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        var scene = new Scene();
        Engine.Frame(Engine.FrameTime);
        Console.WriteLine(Show(scene));

        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try { Do(scene, line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            Console.WriteLine(Show(scene));
        }
    }

    /// <summary>
    /// One command: a wait, a press on what the screen shows, or a contact the physics engine
    /// reports. A press is followed by one frame.
    /// </summary>
    public static void Do(Scene s, string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        PlayManager pm = s.playManager;
        switch (words[0])
        {
            case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return;
            case "tap":
                // The tutorial's touch area while it is on, else the game's: a start and a lift, each
                // refused by its own state check.
                if (pm.tutorialManager.activeInHierarchy) s.tutorial.OnTouch();
                else Press(pm.touchManager, () => { s.playerScript.GetTouch(); pm.GameStart(); });
                break;
            case "car":
                // Dragging the list; CharSelector reads where it stops.
                Vector3 pos = s.charSelector.contentsTransform.localPosition;
                pos.x = -480f - 240f * int.Parse(arg);
                s.charSelector.contentsTransform.localPosition = pos;
                break;
            case "buy": Press(s.charSelector.buyButton, s.charSelector.BuyCar); break;
            case "shop": Press(s.shopButton, pm.ShowShop); break;
            case "close": Press(s.closeButton, pm.ChangeStateToMain); break;
            case "restart": Press(s.restartButton, pm.GameRestart); break;
            case "continue": Press(pm.continueButtons[0].gameObject, () => pm.ContinueStart(true)); break;
            case "video":
                if (arg == "continue") Press(pm.continueButtons[1].gameObject, s.adColonyManager.ContinueVideo);
                else if (arg == "10") Press(pm.Btn_UnityAds[0], s.adColonyManager.RewardedVideo10);
                else if (arg == "20") Press(pm.Btn_UnityAds[1], s.adColonyManager.RewardedVideo20);
                break;
            case "home": Press(s.homeButton, pm.Home); break;
            case "music": Press(s.musicButton, s.soundManager.PauseMusic); break;
            case "sound": Press(s.soundButton, s.soundManager.PauseSound); break;
            case "back": Engine.PressKey(KeyCode.Escape); break;
            case "yes":
            case "no":
                if (AndroidDialog.open.Count > 0) AndroidDialog.open.Last().Answer(words[0] == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
                break;
            case "popup": Press(pm.HighScorePopup, pm.OffHightScorePopup); break;
            case "hit": Contact(s, arg, true); break;
            case "item": Contact(s, arg, false); break;
            case "pause": Engine.ApplicationPause(true); break;
            case "resume": Engine.ApplicationPause(false); break;
            default: Console.WriteLine("unknown command: " + words[0]); return;
        }
        Engine.Frame(Engine.FrameTime);
    }

    // A hidden button or touch area, or one that is not interactable, does nothing.
    static void Press(GameObject target, Action action)
    {
        Button button = target.GetComponent<Button>();
        if (Visible(target) && (button == null || button.interactable))
            action();
    }

    // Active, and not slid away with its panel.
    static bool Visible(GameObject g)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
            if (t.GetComponent<ButtonSlider>() != null && !t.GetComponent<ButtonSlider>().isShown) return false;
        return g.activeInHierarchy;
    }

    public static GameObject PlayerCar(Scene s)
    {
        Transform car = s.playerScript.transform.FindChild("Car").FindChild("PlayerCar");
        return car == null ? null : car.gameObject;
    }

    /// <summary>
    /// The car runs into the nearest car, lamp, tunnel or oil puddle (a collision), or drives
    /// through the nearest diamond, cake or nitro (a trigger).
    /// </summary>
    static void Contact(Scene s, string kind, bool isHit)
    {
        GameObject car = PlayerCar(s);
        if (car == null) return;
        // Road cars carry OtherCollider; the rest are known by their tag.
        string tag = kind == "oil" ? "ADSOil" : kind == "lamp" ? "Lamp" : kind == "tunnel" ? "Tunnel" : null;
        Collider other = UnityEngine.Object.FindObjectsOfType<Collider>()
            .Where(c => c.enabled && (!isHit ? c.GetComponent<ItemScript>() != null && c.GetComponent<ItemScript>().item.ToString() == kind
                                            : kind == "car" ? c.GetComponent<OtherCollider>() != null : c.CompareTag(tag)))
            .OrderBy(c => Math.Abs(c.transform.position.z - car.transform.position.z)).FirstOrDefault();
        if (other == null) return;
        if (isHit) car.SendMessage("OnCollisionEnter", new Collision(other, other.transform.position));
        else car.SendMessage("OnTriggerEnter", other);
    }

    /// <summary>What the screen shows, and what the stand-ins received.</summary>
    public static string Show(Scene s)
    {
        PlayManager pm = s.playManager;
        CharSelector cs = s.charSelector;
        GameObject car = PlayerCar(s);
        string picker = cs.buyButton.activeSelf ? "buy " + cs.buyButtonText.text : s.playerData.player.playerCarList[cs.char_num] ? "owned" : "locked";
        string play = car == null ? "" : string.Format(" | health {0}, level {1}", s.playerScript.health, 1 + (int)(car.GetComponent<BoxCollider>().center.y / 3f));
        var open = new[] { ("fade", pm.fadeImage.gameObject), ("start popup", pm.popupScript.gameObject), ("tutorial", pm.tutorialManager),
            ("start message", pm.startMSG), ("new record", pm.HighScorePopup), ("shop", s.closeButton), ("end buttons", s.restartButton) }
            .Where(p => Visible(p.Item2))
            .Select(p => p.Item1).Concat(AndroidDialog.open.Select(d => "dialog \"" + d.title + "\""));
        var ads = SA_Singleton<AndroidAdMobController>.Instance;
        var games = SA_Singleton<GooglePlayManager>.Instance;
        return string.Format("state {0} | distance {1} | diamonds {2} | car {3}: {4}{5}\n", pm.mainState + (pm.isFeverMode ? " (fever)" : ""), pm.text_Score.text, pm.text_Diamond.text, cs.char_num, picker, play)
            + string.Format("finish {0}, best {1} | continue {2} | open: {3}\n", pm.text_FinishNowStep.text, pm.text_FinishBestStep.text,
                string.Join("/", pm.continueButtons.Select(b => b.interactable ? "on" : "off")), string.Join(", ", open))
            + string.Format("banner {0} | interstitials {1} | music {2}, sound {3} | balance {4} | leaderboard {5} | achievements {6}",
                ads.banners.Count == 0 ? "none" : ads.banners.Any(b => b.IsShown) ? "shown" : "hidden", ads.interstitialsShown,
                s.soundManager.isMusic ? "on" : "off", s.soundManager.isSound ? "on" : "off", TapjoyUnity.Tapjoy.Balance,
                string.Join(",", games.scores.Values), string.Join(",", games.unlocked.Distinct()));
    }
}
