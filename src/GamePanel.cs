/*
 * Switches between the in-game top panel and the game-over panel. Running out of lives or the
 * music ending hides the top panel and shows game over, and a retry shows the top panel again.
 */
using UnityEngine;

public class GamePanel : MonoBehaviour
{
    public GameObject gameoverPanel;
    public GameObject topPanel; 
	void Awake () 
	{
		RunScoreHelper.OnLifeOver += LifeOver;
        SoundHelper.OnMusicOver += MusicOver;
        SoundHelper.OnRetryGame += RetryGame;
	}
	
	void Start () 
	{
	
	}

    void Update()
    {
	
    }

    private void MusicOver()
    {
        topPanel.SetActive(false);
        gameoverPanel.SetActive(true);
    }

    private void LifeOver()
    {
        topPanel.SetActive(false);
        gameoverPanel.SetActive(true);
    }

    private void RetryGame()
    {
        topPanel.SetActive(true);
    }
}
