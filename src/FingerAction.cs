/*
 * Drives a tutorial finger animation from the music's beat events. The finger appears on beat 1,
 * taps through beat 24 and disappears on beat 25. On beat 26 the object unsubscribes from both
 * events and deactivates itself. It runs only for the first track and only while the stored best
 * score is at most 100.
 */
using UnityEngine;

public class FingerAction : MonoBehaviour
{

    Animator animator;
    int mMusicIndex;
	// Use this for initialization
	void Awake () 
	{
        animator = gameObject.GetComponent<Animator>();
        SoundHelper.OnChangeMusic += ChangeMusic;
        SoundHelper.OnBeatUpdate += BeatUpdate;
	}
	
	void Start () 
	{
        
	}

    void Update()
    {
       
	
    }

    void ShowFinger()
    {
        animator.Play("show");  
    }

    void ClickFinger()
    {
        animator.Play("click");
    }

    void HideFinger()
    {
        animator.Play("disappear");
    }

    private void BeatUpdate(int beatIndex)
    { 
        // ChangeMusic sets mMusicIndex, so any track after index 0 skips the tutorial entirely.
        if (mMusicIndex > 0)
        {
            return;
        }
        if (PlayerPrefs.GetInt("HistoryBestScore", 0) > 100)
        {
            return;
        }
        if (beatIndex == 1)
        {
            ShowFinger();           
        }
        else if (beatIndex <= 24)
        {
            ClickFinger();          
        }
        else if (beatIndex == 25)
        {
            HideFinger();
        }
        else if (beatIndex == 26)
        {
            SoundHelper.OnBeatUpdate -= BeatUpdate;
            SoundHelper.OnChangeMusic -= ChangeMusic;
            gameObject.SetActive(false);
        }
    }

    private void ChangeMusic(int musicIndex, int bpm)
    {
        mMusicIndex = musicIndex;
    }
}
