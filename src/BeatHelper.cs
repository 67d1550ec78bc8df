/*
 * Drives beat-timed game events from audio playback using beat tables that DataSampleManager
 * parses from the configured JSON files. Init loads those tables before the inherited setup runs.
 * Each new beat passed to BeatUpdate is looked up by its 1-based index, and stilt and scene-jump
 * events are raised from it. CheckFunc runs a one-shot check once playback passes the lastLine
 * fraction of a beat. GameOver clears every static event and the cached instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BeatHelper : SoundHelper
{
    private static BeatHelper _instance = null;

    /// <summary>
    /// Lazily finds the object named "Audio" and caches its BeatHelper; returns null while no such
    /// object exists.
    /// </summary>
    public static BeatHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject obj = GameObject.Find("Audio");

                if (obj != null)
                {
                    _instance = obj.GetComponent<BeatHelper>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Resource paths that Init hands to DataSampleManager, one beat table per path, kept in list
    /// order.
    /// </summary>
    public List<string> BeatsFilePathList;

    // 0 到 0.x这个x部分 (代表了线) 的判定 Miss
    public float lastLine;

    // 0.x 到 0.y这个y部分 (代表了线) 的判定 Good
    public float goodLine;

    // 0.y 到 1 这个y部分 (代表了线) 的判定 Perfect
    public float perfectLine;

    // 如果有剩余气泡的话, 一旦进入 Beat1, 会检测一下
    private bool ShuoldCheck;

    public static event Action<int, int> OnStilt_beats;
    public static event Action<int> OnJumpToNextScene;
    public static event Action<int> OnCheckLastBeat;

    /// <summary>
    /// Tables are parsed before base.Init, so the inherited setup already sees them loaded.
    /// </summary>
    public override void Init()
    {
        ShuoldCheck = false;

        DataSampleManager.Instance.LitJsonBeats(BeatsFilePathList);

        base.Init();
    }

    public override void CheckFunc(int beat, int timeSamples)
    {
        // A beat differing from the inherited LastBeatCount arms the check until the threshold
        // below is crossed.
        if (beat != LastBeatCount)
        {
            ShuoldCheck = true;
        }

        if (ShuoldCheck)
        {
            // timeSamples整除samplesPerBeat的余数
            float remainder = timeSamples % samplesPerBeat;

            // last line
            if (remainder > lastLine * samplesPerBeat)
            {
                // Disarming here makes the event fire at most once per arming.
                ShuoldCheck = false;

                Beats beats = DataSampleManager.Instance.Beats;

                if (beat > beats.beat_list.Count)
                {
                    return;
                }

                // if stilt beats == 0, skip
                if (beats.beat_list[beat - 1].stilt_beats == 0)
                {
                    return;
                }

                if (OnCheckLastBeat != null)
                {
                    OnCheckLastBeat(beat);
                }
            }
        }
    }

    public override void BeatUpdate(int beatIndex)
    {
        base.BeatUpdate(beatIndex);

        // beatIndex is 1-based; listIndex is the matching list index.
        int listIndex = beatIndex - 1;
        Beats beats = DataSampleManager.Instance.Beats;

        if (beats.beat_list.Count > listIndex)
        {
            Beat beat = beats.beat_list[listIndex];

            if (beat != null)
            {
                // Any nonzero stilt_beats raises OnStilt_beats; 24 additionally requests the scene
                // jump, after the stilt event.
                if (beat.stilt_beats != 0)
                {
                    if (OnStilt_beats != null)
                    {
                        OnStilt_beats(beatIndex, beat.stilt_beats);
                    }
                }

                if (beat.stilt_beats == 24)
                {
                    if (OnJumpToNextScene != null)
                    {
                        OnJumpToNextScene(ClipsIndex);
                    }
                }
            }
        }
    }

    public override void GameOver()
    {
        base.GameOver();

        // Static events outlive this component, so clearing them drops handlers from the finished
        // session; the null instance forces a fresh lookup next time.
        OnStilt_beats = null;
        OnCheckLastBeat = null;
        OnJumpToNextScene = null;

        _instance = null;
    }
}

public class Beat
{
    public int stilt_beats;
    public string stilt_name;
    public int teach_beats;
    public int action_beats;
    public int blood_apear;
    public int mark;

    // 行动顺序
    public int id;
}

public class Beats
{
    public List<Beat> beat_list;
}
