using UnityEngine;

public class Transition : MonoBehaviour
{
    public GameObject[] transitionBg;

    void Awake()
    {
        SoundHelper.OnChangeMusic += ChangeMusic;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Background slot i is shown only for song index i + 1, so song 0 shows none of them.
    /// </summary>
    private void ChangeMusic(int musicIndex, int bpm)
    {
            for (int i = 0; i < transitionBg.Length; i++)
            {
                transitionBg[i].SetActive(musicIndex == (i + 1));
            }
    }
}
