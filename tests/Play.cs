using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene as a player does: load, click, tap and wait, with the printed lines
/// kept in Log. Dispose ends the game through its own GameOver path and unloads the scene.
/// </summary>
public class Play : IDisposable
{
    public readonly StringWriter Log = new StringWriter();

    public Play(int bestScore = 0)
    {
        Console.SetOut(Log);
        ((IDictionary)typeof(Social).GetField("boards", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        PlayerPrefs.SetInt("HistoryBestScore", bestScore);
        Scene.Load();
        Program.Wait(0.1f);
    }

    /// <summary>Clicks HomePanel StartGame and waits until the first song plays.</summary>
    public static void StartRun()
    {
        Program.Run("click HomePanel StartGame");
        float end = Time.time + 5f;
        while (!Audio.MusicAudio.isPlaying && Time.time < end)
        {
            Engine.Frame();
        }
    }

    public static BeatHelper Audio => BeatHelper.Instance;

    public static int Beat => Audio.LastBeatCount;

    public static Owl Owl => GameObject.Find("Owl").GetComponent<Owl>();

    /// <summary>Where the music is, in beats shifted so that beat n's mark is at n - 1.</summary>
    private static float Position => Audio.MusicAudio.timeSamples / Audio.samplesPerBeat - 0.25f;

    private static float Step => Audio.MusicAudio.clip.frequency / 120f / Audio.samplesPerBeat;

    /// <summary>Runs for the given seconds, tapping on every beat mark but the skipped ones.</summary>
    public static void TapFor(float seconds, Func<int, bool> skip = null)
    {
        float end = Time.time + seconds;
        while (Time.time < end - 0.0001f)
        {
            if (Audio != null && Audio.MusicAudio.isPlaying)
            {
                int next = (int)Math.Floor(Position + Step + 0.001f);
                if (next > (int)Math.Floor(Position + 0.001f) && !(skip?.Invoke(next + 1) ?? false))
                {
                    Engine.QueueTouch();
                }
            }
            Engine.Frame();
        }
    }

    /// <summary>Taps on the beat until the given beat of the current song has started, or the game stops.</summary>
    public static void TapUntil(int beat, Func<int, bool> skip = null)
    {
        float end = Time.time + 30f;
        while (Beat < beat && Time.time < end && !DataSampleManager.Instance.Pause)
        {
            TapFor(1f / 120, skip);
        }
    }

    /// <summary>Waits, tapping nothing, until the given beat of the current song has started.</summary>
    public static void WaitUntil(int beat)
    {
        TapUntil(beat, b => true);
    }

    /// <summary>One touch at offset beats from beat n's mark (negative is early).</summary>
    public static void TapAt(int beat, float offset)
    {
        float end = Time.time + 30f;
        while (Position + Step < beat - 1 + offset - 0.001f && Time.time < end)
        {
            Engine.Frame();
        }
        Engine.QueueTouch();
        Engine.Frame();
    }

    public static string Text(string path) => Find(path).GetComponent<Text>().text;

    public static string State(string path) => Find(path).GetComponent<Animator>().state;

    public static bool Active(string name) => GameObject.Find(name) != null;

    /// <summary>An object by its path from an active object, e.g. "TopPanel/Life3".</summary>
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
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
    }
}
