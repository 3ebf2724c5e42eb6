// Stand-in for the engine's rendering, audio and GUI components (Unity 4): they keep their values, and
// a sound prints what would play instead of playing it. Nothing is drawn.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Light : Behaviour { }

    public class Projector : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>
        /// Returns the Camera on whatever object FindGameObjectWithTag finds for MainCamera. Unity
        /// returns the first enabled camera with that tag; this stub doesn't check whether the
        /// camera is enabled.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>
    /// A screen-space texture: pixelInset is placed at the transform's viewport position.
    /// </summary>
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return r.Contains(screenPosition);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[audio] {0} plays {1} at volume {2:0.###}",
                name, clip == null ? "nothing" : clip.name, volume));
        }

        public void Stop() { isPlaying = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[audio] {0} at {1}, volume {2:0.###}",
                clip == null ? "nothing" : clip.name, position, volume));
        }
    }
}
