using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene as a player does: load, click, tap and wait. Dispose ends the game
/// through its own GameOver path and unloads the scene.
/// </summary>
public class Play : IDisposable
{
    public Play()
    {
        Scene.Load();
        Program.Wait(0.1f);
    }

    public static BeatHelper Audio => BeatHelper.Instance;

    public static int Beat => Audio.LastBeatCount;

    /// <summary>Runs for the given seconds, tapping on every beat mark but the skipped ones.</summary>
    public static void TapFor(float seconds, Func<int, bool> skip = null)
    {
        float end = Time.time + seconds;
        while (Time.time < end - 0.0001f)
        {
            if (Audio != null && Audio.MusicAudio.isPlaying)
            {
                float step = Audio.MusicAudio.clip.frequency / 120f / Audio.samplesPerBeat;
                float pos = Audio.MusicAudio.timeSamples / Audio.samplesPerBeat - 0.25f;
                int next = (int)Math.Floor(pos + step + 0.001f);
                if (next > (int)Math.Floor(pos + 0.001f) && !(skip?.Invoke(next + 1) ?? false))
                {
                    Engine.QueueTouch();
                }
            }
            Engine.Frame();
        }
    }

    /// <summary>Taps on the beat until the given beat of the current song has started.</summary>
    public static void TapUntil(int beat, Func<int, bool> skip = null)
    {
        while (Beat < beat)
        {
            TapFor(1f / 120, skip);
        }
    }

    public static string Text(string path) => Find(path).GetComponent<Text>().text;

    public static string State(string path) => Find(path).GetComponent<Animator>().state;

    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        Transform t = GameObject.Find(names[0]).transform;
        foreach (string name in names.Skip(1))
        {
            t = Enumerable.Range(0, t.childCount).Select(t.GetChild).First(c => c.gameObject.name == name);
        }
        return t.gameObject;
    }

    public void Dispose()
    {
        if (Audio != null)
        {
            Audio.GameOver();
        }
        foreach (GameObject root in Engine.Roots.ToArray())
        {
            UnityEngine.Object.Destroy(root);
        }
        Engine.Frame();
    }
}
