/*
 * Maps game statistics to achievement ids and unlocks them through Google Play. archieves is an
 * ordered id array: indices 0–7 are distance, 8–10 play time, 11–13 car count, 14–16 specific cars
 * and 17 crashes. It therefore needs at least 18 entries. Each check uses separate ifs rather than
 * else-if, so one call unlocks every tier the value reaches, not just the highest.
 */
using UnityEngine;

public class AchieveManager : MonoBehaviour
{
    /// <summary>
    /// Entry order must match the indices each check uses, and the block comments list the tier
    /// names in that order.
    /// </summary>
    public string[] archieves;

    /*
     DIST_20
     DIST_50
     DIST_100
     DIST_200
     DIST_300
     DIST_400
     DIST_500
     DIST_600
     */

    public void CheckDistance(int score)
    {
        // Tiers are cumulative: a score of 120 passes the first three checks and unlocks indices
        // 0, 1 and 2.
        if(score >= 20)
        {
            UnlockAchievement(archieves[0]);
        }
        if (score >= 50)
        {
            UnlockAchievement(archieves[1]);
        }
        if (score >= 100)
        {
            UnlockAchievement(archieves[2]);
        }
        if (score >= 200)
        {
            UnlockAchievement(archieves[3]);
        }
        if (score >= 300)
        {
            UnlockAchievement(archieves[4]);
        }
        if (score >= 400)
        {
            UnlockAchievement(archieves[5]);
        }
        if (score >= 500)
        {
            UnlockAchievement(archieves[6]);
        }
        if (score >= 600)
        {
            UnlockAchievement(archieves[7]);
        }
    }
    //PLAYTIME_50
    //PLAYTIME_500
    //PLAYTIME_5000
    public void CheckPlayTime(int playtime)
    {
        // For example, a playtime of 600 unlocks indices 8 and 9 but not 10.
        if (playtime >= 50)
        {
            UnlockAchievement(archieves[8]);
        }
        if (playtime >= 500)
        {
            UnlockAchievement(archieves[9]);
        }
        if (playtime >= 5000)
        {
            UnlockAchievement(archieves[10]);
        }
    }
    //CT_5
    //CT_10
    //CT_20
    public void CheckGetCarCount(int count)
    {
        if (count >= 5)
        {
            UnlockAchievement(archieves[11]);
        }
        if (count >= 10)
        {
            UnlockAchievement(archieves[12]);
        }
        if (count >= 20)
        {
            UnlockAchievement(archieves[13]);
        }
    }
    //BOSS_CAR
    //RETRO
    //CHIKU
    public void CheckGetCarType(bool[] data)
    {
        // Reads fixed slots 26 to 28 of the flag array, so data needs at least 29 entries; each
        // true slot unlocks index 14, 15 or 16 in turn.
        if (data[26])
        {
            UnlockAchievement(archieves[14]);
        }
        if (data[27])
        {
            UnlockAchievement(archieves[15]);
        }
        if (data[28])
        {
            UnlockAchievement(archieves[16]);
        }
    }

    //CRASH_10
    public void CrachCnt(int cnt)
    {
        // Only one tier: ten or more crashes unlocks index 17.
        if (cnt >= 10)
        {
            UnlockAchievement(archieves[17]);
        }
    }


    public void UnlockAchievement(string str)
    {
        // Every check ends here; nothing in this class remembers earlier unlocks, so repeated
        // checks send the same id again.
        SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(str);
    }
}
