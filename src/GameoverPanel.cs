/*
 * Fills in the game-over screen each time it is enabled. It reads the final score and the maximum
 * taps, reports the score to a leaderboard and saves a new best score. One second later it plays
 * the entry animations and counts the score up on screen. The Home button ends the run and returns
 * to the home screen, and Retry hides the panel and restarts play.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameoverPanel : MonoBehaviour
{

    public Text textScore;

    public Text textBestScore;

    public Text textTap;

    public Image RedImg;

    public Button StartGame;
    int curScore = 0;

    int endScore;

    int addScore;


	void Awake () 
	{
        
	}
	
	void Start () 
	{
        
	}

	void Update () 
	{
	
	}

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        curScore = 0;
        endScore = RunScoreHelper.Instance.Score;
        GP_Interface.Instance.ReportScoreToLeaderboard(endScore, "LEADERBOARD_ID");
        addScore = endScore/ 2;
        int tap = RunScoreHelper.Instance.MaxTaps;
        int best = PlayerPrefs.GetInt("HistoryBestScore");
        if (endScore > best)
        {
            best = endScore;
            PlayerPrefs.SetInt("HistoryBestScore", endScore);
        }
        textBestScore.GetComponent<Text>().text = best.ToString();
        textTap.GetComponent<Text>().text = tap.ToString();
        Invoke("PlayGameoverAction", 1);
    }


    void PlayGameoverAction()
    {
        RedImg.GetComponent<Animator>().Play("RedImgani");
        StartGame.GetComponent<Animator>().Play("StartGame");
        InvokeRepeating("AddScoreAction", 1, 0.05f);
    }

    void AddScoreAction()
    {
        curScore += addScore;
        if (curScore >= endScore)
        {
            // CancelInvoke stops every pending Invoke on this component, which ends the repeating
            // count-up.
            CancelInvoke();
            textScore.GetComponent<Text>().text = endScore.ToString();
        }
        else
        {
            // The step halves on each tick but never drops below 1, so the count always reaches
            // endScore. For endScore 100 it starts with a step of 50 and shows 50, 75, 87, 93, 96,
            // 97, 98 and 99, then 100. For endScore 0 the first tick stops at once.
            addScore = Mathf.Max(addScore / 2, 1);
            textScore.GetComponent<Text>().text = curScore.ToString();
        }
    }

    public void Home()
    {
        GA_Interface.Instance.DesignEvent("Button_GameOver");
        BeatHelper.Instance.GameOver();
        GameManager.Instance.GameoverToHome();
    }

    public void Retry()
    {
        gameObject.SetActive(false);
        BeatHelper.Instance.RetryGame();
    }

    public void Facebook()
    {
    }

    public void Twitter()
    {
    }

}
