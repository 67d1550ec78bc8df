/*
 * Drives the game from text with no player. Main builds the scene with Scene.Load, runs one frame
 * so the new scripts get Start, then passes each standard-input line to Run until input ends. Run
 * dispatches on the first word: wait steps whole frames, tap queues a touch for the next frame,
 * click calls a method directly between frames, and show prints the active tree and then the GUI
 * labels. Any other input is echoed back as a line it cannot follow.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the scene, then follows one command a line from standard input until it ends:
/// wait S, tap, click OBJECT METHOD, show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // The number is parsed with the invariant culture, so 0.5 reads the same on any machine
        // locale. A non-number or an extra word falls through to the Cannot follow line.
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Wait(seconds);
        }
        else if (words[0] == "tap" && words.Length == 1)
        {
            Engine.QueueTouch();
        }
        else if (words[0] == "click" && words.Length == 3)
        {
            Click(words[1], words[2]);
        }
        else if (words[0] == "show" && words.Length == 1)
        {
            // Only active roots are walked, so the prefabs, which Scene keeps as inactive roots,
            // stay out of the listing.
            foreach (GameObject root in Engine.Roots.Where(go => go.activeSelf))
            {
                Show(root.transform, "");
            }
            foreach (string label in GUI.Labels)
            {
                Console.WriteLine("GUI: " + label);
            }
        }
        else
        {
            Console.WriteLine("Cannot follow: " + line);
        }
    }

    /// <summary>Runs frames for the given seconds of game time.</summary>
    public static void Wait(float seconds)
    {
        float end = Time.time + seconds;
        // The 0.0001 slack keeps float rounding from adding a frame, and only whole frames are
        // run. At 60 frames a second, wait 1 runs 60 frames, wait 0.01 still runs one, and wait 0
        // runs none.
        while (Time.time < end - 0.0001f)
        {
            Engine.Frame();
        }
    }

    /// <summary>Does what pressing a button does: calls the method on the active object of that name.</summary>
    public static void Click(string objectName, string methodName)
    {
        GameObject go = GameObject.Find(objectName);
        // GetMethod with Type.EmptyTypes finds only public parameterless methods, and the first
        // component that has one wins. A missing object and a missing method give the same
        // message.
        MonoBehaviour target = go?.GetComponents<MonoBehaviour>().FirstOrDefault(mb => mb.GetType().GetMethod(methodName, Type.EmptyTypes) != null);
        if (target == null)
        {
            Console.WriteLine("No active " + objectName + " with " + methodName);
            return;
        }
        target.GetType().GetMethod(methodName, Type.EmptyTypes).Invoke(target, null);
    }

    private static void Show(Transform transform, string indent)
    {
        GameObject go = transform.gameObject;
        string line = indent + go.name + " " + transform.position;
        Text text = go.GetComponent<Text>();
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
        Animator animator = go.GetComponent<Animator>();
        if (text != null)
        {
            line += " text=\"" + text.text + "\"";
        }
        if (renderer != null && renderer.sprite != null)
        {
            line += " sprite=" + renderer.sprite.name;
        }
        if (animator != null && animator.state != null)
        {
            line += " animator=" + animator.state;
        }
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                Show(transform.GetChild(i), indent + "  ");
            }
        }
    }
}
