/*
 * Shows the stored best score on the home screen and handles its buttons. Start logs analytics
 * events and then switches to battle, and Ranking opens the leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomePanel : MonoBehaviour
{

    public Text textBestScore;

    public GameObject ranking;
	// Use this for initialization
	void Start () 
	{
        textBestScore.GetComponent<Text>().text = PlayerPrefs.GetInt("HistoryBestScore").ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    public void StartGame()
    {
        GA_Interface.Instance.DesignEvent("Button_StartGame");
        GA_Interface.Instance.ProgressionEvent(1, "Owl Dash");
        GameManager.Instance.HomeToBattle();
    }

    public void Ranking()
    {
        GP_Interface.Instance.ShowLeaderboard();
    }
}
