/*
 * Counts frames and, once more than f_UpdateInterval real-time seconds have passed, stores frames
 * divided by the elapsed time as the FPS the label shows.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    public float f_UpdateInterval = 0.5f;
    float f_LastInterval;
    int i_Frames = 0;
    float f_Fps;

    void Awake()
    {
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(0, 200, 800, 400), "FPS:" + f_Fps.ToString("f2"));
    }

    void Update()
    {
        ++i_Frames;

        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            // For example, 31 frames over 0.52 s gives an FPS of 59.62.
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
        }
    }
}
