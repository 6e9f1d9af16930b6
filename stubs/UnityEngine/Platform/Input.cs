// Stand-in for Unity's Input, Screen and SystemInfo: state the player sets; a press shows as Down/Up during the next frame run.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly int[] downFrame = { -1, -1, -1 }, upFrame = { -1, -1, -1 };
        static readonly Dictionary<string, int> keyFrame = new Dictionary<string, int>();
        static Vector3 mouse, mouseDelta;
        static int moveFrame = -1;

        // A change made between frames belongs to the next frame; one made inside a frame, to that frame.
        static int StampFrame { get { return PlayerLoop.inFrame ? Time.frameCount : Time.frameCount + 1; } }

        /// <summary>Player: move the pointer; "Mouse X"/"Mouse Y" report the move during that frame.</summary>
        public static void SetMousePosition(Vector3 position)
        {
            mouseDelta = position - mouse;
            mouse = position;
            moveFrame = StampFrame;
        }

        /// <summary>Player: press or release a mouse button (0 left, 1 right, 2 middle).</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (held[button] == pressed) return;
            held[button] = pressed;
            if (pressed) downFrame[button] = StampFrame; else upFrame[button] = StampFrame;
        }

        /// <summary>Player: a key press (name as Unity's key names, e.g. "escape", "m", "1").</summary>
        public static void PressKey(string name) { keyFrame[name.ToLowerInvariant()] = StampFrame; }

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return downFrame[button] == Time.frameCount; }
        public static bool GetMouseButtonUp(int button) { return upFrame[button] == Time.frameCount; }

        public static bool GetKeyDown(string name)
        {
            int f;
            return keyFrame.TryGetValue(name.ToLowerInvariant(), out f) && f == Time.frameCount;
        }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }

        public static float GetAxis(string axisName)
        {
            if (moveFrame != Time.frameCount) return 0f;
            if (axisName == "Mouse X") return mouseDelta.x * 0.1f;
            if (axisName == "Mouse Y") return mouseDelta.y * 0.1f;
            return 0f;
        }
    }

    public static class Screen
    {
        /// <summary>Settable by the player; SetResolution changes them too.</summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
        public static bool showCursor { get; set; } = true;

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class SystemInfo
    {
        static string id;

        /// <summary>UNITY_DEVICE_ID if set, else a hash of machine and user names.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                id = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
                if (string.IsNullOrEmpty(id))
                    using (SHA1 sha = SHA1.Create())
                        id = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).Replace("-", "").ToLowerInvariant();
                return id;
            }
        }
    }
}
