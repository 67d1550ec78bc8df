// Stand-in for the Unity engine's built-in components (Animator, SpriteRenderer, Camera,
// Collider2D, AudioSource) and assets (Sprite, AudioClip): placeholders that keep the state the
// scripts set, with no rendering, physics or sound. Engine.cs advances them each frame.
using System;

namespace UnityEngine
{
    /// <summary>Keeps the state it was told to play.</summary>
    public class Animator : Behaviour
    {
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    /// <summary>A named blank placeholder.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        internal bool visible;
    }

    /// <summary>An orthographic view: orthographicSize is half its height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        /// <summary>The first active camera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.ActiveObjects())
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (!(camera is null))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        internal bool Sees(Vector3 point)
        {
            Vector3 center = transform.position;
            return Math.Abs(point.x - center.x) <= orthographicSize * aspect && Math.Abs(point.y - center.y) <= orthographicSize;
        }
    }

    /// <summary>A box of the given size around its object's position; every collider is a trigger.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    /// <summary>Silent sound data: only its length and rate.</summary>
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }

        public float length
        {
            get { return (float)samples / frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    /// <summary>Plays its clip in game time and stops at the clip's end.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private double played;
        private bool playing;
        private bool paused;

        public bool isPlaying
        {
            get { return playing && !paused; }
        }

        public int timeSamples
        {
            get { return clip is null ? 0 : (int)(played * clip.frequency); }
        }

        public void Play()
        {
            played = 0;
            playing = true;
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        public void Stop()
        {
            played = 0;
            playing = false;
            paused = false;
        }

        internal void Advance(float deltaTime)
        {
            if (!isPlaying)
            {
                return;
            }
            played += deltaTime;
            if (clip is null || played >= clip.length)
            {
                Stop();
            }
        }
    }
}
