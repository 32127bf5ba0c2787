// A stand-in for the Unity engine, not the engine: the camera's screen conversions, and renderers,
// animators and audio as the data the scripts write and read. It draws nothing and plays no sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The enabled Camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in World.objects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }

        float halfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (position.x / Screen.width * 2 - 1) * halfWidth,
                c.y + (position.y / Screen.height * 2 - 1) * orthographicSize,
                c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                ((position.x - c.x) / halfWidth + 1) / 2 * Screen.width,
                ((position.y - c.y) / orthographicSize + 1) / 2 * Screen.height,
                position.z - c.z);
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    /// <summary>A sprite holds no pixels here: a name is all it has.</summary>
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Keeps time: a clip plays for its length times pitch, then stops unless it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = clip != null;
        }

        public void Stop() => isPlaying = false;

        internal void Advance(float seconds)
        {
            if (!isPlaying) return;
            time += seconds * pitch;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else
            {
                isPlaying = false;
                time = 0;
            }
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Only imported by the scripts (Sound.cs); nothing of it is used.</summary>
    internal static class Unused { }
}

namespace UnityEngine.AI
{
    /// <summary>Only imported by the scripts (laserTrebuchet1.cs, mine1.cs); nothing of it is used.</summary>
    internal static class Unused { }
}
