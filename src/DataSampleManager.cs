/*
 * Holds every parsed beat table in one lazily created singleton, with the current-song index and
 * pause flag. LitJsonBeats rebuilds two parallel lists from resource files: the tables and, at the
 * same index, each table's count of action beats. Beats, ActionCounts and BeatsIndex read those
 * lists at the current index.
 */
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine;

public class DataSampleManager
{
    private static DataSampleManager _instance;

    // 每首曲子里面都有很多Beat, 一首曲子至少200个beat,
    // datasample manager就靠index统一管理这些beat,比如index=0, 0 里面装Beats1
    private List<Beats> _beatsInfo;

    // beats index，暂定用这个来找当前的曲子index, 然后乘以曲子时间.
    private int _beatsIndex;

    private bool _isPause;

    /// <summary>
    /// Parallel to _beatsInfo: entry i counts beats in table i whose action_beats equals 1.
    /// </summary>
    private List<int> _actionCountList;

    public static DataSampleManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DataSampleManager();
                _instance._beatsInfo = new List<Beats>();
                _instance._actionCountList = new List<int>();

                // The manager starts paused.
                _instance._isPause = true;
            }

            return _instance;
        }
    }

    private DataSampleManager()
    {
    }

    public Beats Beats
    {
        get
        {
            // Returns null rather than throwing when the index is past the loaded tables.
            if (_beatsInfo.Count <= _beatsIndex)
            {
                return null;
            }

            return _beatsInfo[_beatsIndex];
        }
    }

    // 当前音乐的计数
    public int ActionCounts
    {
        get
        {
            // No bounds check, so the current index must lie within the loaded lists.
            return _actionCountList[_beatsIndex];
        }
    }

    public int BeatsIndex
    {
        get
        {
            if (_beatsIndex >= _beatsInfo.Count)
            {
                // 这里是无穷无尽!! 默认Index如果大于最大值, 就取最大值作为index
                _beatsIndex = _beatsInfo.Count - 1;
            }
            return _beatsIndex;
        }

        set
        {
            this._beatsIndex = value;
        }
    }

    public bool Pause
    {
        get
        {
            return _isPause;
        }

        set
        {
            _isPause = value;
        }
    }

    // 用于读缓存
    public Beats GetBeats(int index)
    {
        if (_beatsInfo.Count <= index)
        {
            return null;
        }

        return _beatsInfo[index];
    }

    public void LitJsonBeats(List<string> fileList)
    {
        // 这次是清缓存，重新读所有数据
        if (_beatsInfo.Count != 0)
        {
            _beatsInfo.Clear();
            _actionCountList.Clear();

            _beatsInfo = new List<Beats>();
            _actionCountList = new List<int>();
        }

        // Each path is loaded as a TextAsset via Resources.Load and mapped onto Beats by LitJson.
        for (int i = 0; i < fileList.Count; i++)
        {
            string file = fileList[i];
            TextAsset textAsset = Resources.Load(file) as TextAsset;

            // LitJson读取的文件必须有1个根节点,不然读取会出错
            Beats beats = JsonMapper.ToObject<Beats>(textAsset.text);

            _beatsInfo.Add(beats);

            int count = 0;
            for (int j = 0; j < beats.beat_list.Count; j++)
            {
                Beat beat = beats.beat_list[j];
                // e.g. action_beats values 1, 0, 1 give a count of 2.
                if (beat.action_beats == 1)
                {
                    count++;
                }
            }
            _actionCountList.Add(count);
        }

        // Reloading always returns to the first song.
        _beatsIndex = 0;
    }
}
