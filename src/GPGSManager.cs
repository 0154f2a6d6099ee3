using UnityEngine;

/// <summary>
/// Google Play: connects when the game starts and sends the distance to the leaderboard.
/// </summary>
public class GPGSManager : MonoBehaviour
{
    public string leaderboardId;

    void Start()
    {
        SA_Singleton<GooglePlayConnection>.Instance.Connect();
    }

    public void SubmitScore(int score)
    {
        SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardId, score);
    }
}
