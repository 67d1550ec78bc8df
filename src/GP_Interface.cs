/*
 * Wraps Unity's Social API in one lazily created shared instance. Init starts local-user sign-in,
 * ReportScoreToLeaderboard posts a score to the given leaderboard id, and ShowLeaderboard opens
 * the platform UI. The results of these calls are only logged.
 */
using UnityEngine;

/// <summary>
/// Sign-in and leaderboard calls through Social.
/// </summary>
public class GP_Interface
{
    private static GP_Interface sharedInstance = null ;
    public static GP_Interface Instance {
        get
        {
            if( sharedInstance == null)
            {
                sharedInstance = new GP_Interface ();
            }
            return sharedInstance;
        }
    }

    public void Init()
    {
        Social.localUser.Authenticate(success => Debug.Log("Sign-in: " + success));
    }

    public void ReportScoreToLeaderboard(long score, string leaderboardId)
    {
        Social.ReportScore(score, leaderboardId, success => Debug.Log("Report score " + score + " to " + leaderboardId + ": " + success));
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
