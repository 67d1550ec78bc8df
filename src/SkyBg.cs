/*
 * Makes the sky background follow the target's x position after each frame. The first time the
 * target rises above y 0 after a track change, it turns on only the ornament whose index matches
 * the current music index. When the owl signals that the background should stop following, the
 * target is cleared and both following and switching stop.
 */
using UnityEngine;

//时间背景,
public class SkyBg : MonoBehaviour
{

    public Transform targetToFollow;
    public GameObject[] ornament;

    private int curMusicIndex;

    private bool curBgChanged = false;
	
    void Awake()
    {
        SoundHelper.OnChangeMusic += ChangeMusic;
        Owl.OnBgNotFollowOwl += BgNotFollowOwl;
    }
	
    // Use this for initialization
    void Start()
    {
    }
	
    // Update is called once per frame
    void Update()
    {
        CheckBg();
    }

    //每帧的最后更新位置
    void LateUpdate()
    {
        if (targetToFollow == null)
        {
            return;
        }
        transform.position = new Vector3(targetToFollow.position.x, transform.position.y, transform.position.z);
    }

    //切换背景音
    private void ChangeMusic(int musicIndex, int bpm)
    {
        curMusicIndex = musicIndex;

        curBgChanged = false;
    }

    //检查背景情况
    private void CheckBg()
    {
        if (targetToFollow == null)
        {
            return;
        }
        // ChangeMusic resets curBgChanged, so the switch runs at most once per track, and null
        // entries in ornament are skipped.
        if (!curBgChanged)
        {
            if (targetToFollow.position.y > 0)
            {
                curBgChanged = true;

                for (int i = 0; i < ornament.Length; i++)
                {
                    if (ornament[i] != null)
                    {
                        if (i == curMusicIndex)
                        {
                            ornament[i].SetActive(true);
                        }
                        else
                        {
                            ornament[i].SetActive(false);
                        }
                    }
                }
            }
        }
    }

    private void BgNotFollowOwl()
    {
        targetToFollow = null;
    }
}
