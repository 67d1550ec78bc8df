/*
 * Handles the pause screen's buttons. Retry and Continue hide the panel, then restart or resume
 * play through the beat helper. Exit logs an event, ends the run and returns home, and Continue
 * also logs an event.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour
{

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void Retry()
    {
        gameObject.SetActive(false);
        BeatHelper.Instance.RetryGame();
    }

    public void Continue()
    {
        GA_Interface.Instance.DesignEvent("Button_Continue");
        gameObject.SetActive(false);
        BeatHelper.Instance.ContinueGame();
    }

    public void ExitGame()
    {
        GA_Interface.Instance.DesignEvent("Button_ExitGame");
        BeatHelper.Instance.GameOver();
        GameManager.Instance.PauseToHome();
    }
}
