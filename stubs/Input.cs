// Stand-in for UnityEngine.Input (Unity 4): the host sets the touches, the tilt, the axes, the buttons
// and the keys; a press or a release shows in GetButtonDown, GetButtonUp or GetKeyDown for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Space = 32 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;

        public Touch(Vector2 position, TouchPhase phase)
        {
            this.position = position;
            this.phase = phase;
        }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        /// <summary>The touches of this frame; the host sets them.</summary>
        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
            set { current = value ?? new Touch[0]; }
        }

        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index) { return current[index]; }

        /// <summary>The device tilt; the host sets it.</summary>
        public static Vector3 acceleration { get; set; }

        public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }

        // The host's side: what the player does before the next frame.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void PressButton(string buttonName) { down.Add(buttonName); }
        public static void ReleaseButton(string buttonName) { up.Add(buttonName); }
        public static void PressKey(KeyCode key) { down.Add(key.ToString()); }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            axes.Clear();
            current = new Touch[0];
            acceleration = Vector3.zero;
        }
    }
}
