// A stand-in for the Unity engine, not the engine: one table of virtual axes, buttons and keys that
// the host sets; a button or key is down or up in the one frame in which it changed. The host also
// says which UI object the pointer is over and whether its left button is held (SetPointer).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { A = 97, C = 99, E = 101, H = 104, S = 115, T = 116 }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, float> previous = new Dictionary<string, float>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> up = new HashSet<string>();
        static string[] joysticks = new string[0];

        public static Vector3 mousePosition { get; set; }

        public static void SetAxis(string name, float value) => axes[name] = value;

        public static void SetButton(string name, bool pressed) => axes[name] = pressed ? 1 : 0;

        public static void SetKey(KeyCode key, bool pressed) => SetButton("key:" + key, pressed);

        public static void SetJoystickNames(params string[] names) => joysticks = names;

        internal static GameObject pointerOver;

        /// <summary>The pointer's left button, a button of the table, so it has its down and up frames.</summary>
        internal const string pointerButton = "pointer";

        /// <summary>The UI object under the pointer (null for none) and whether the left button is held.</summary>
        public static void SetPointer(GameObject over, bool pressed)
        {
            pointerOver = over;
            SetButton(pointerButton, pressed);
        }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (string name in axes.Keys.Union(previous.Keys).ToArray())
            {
                bool now = GetAxisRaw(name) != 0;
                bool before = previous.TryGetValue(name, out float last) && last != 0;
                if (now && !before) down.Add(name);
                if (!now && before) up.Add(name);
                previous[name] = GetAxisRaw(name);
            }
        }

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        public static bool GetButton(string buttonName) => GetAxisRaw(buttonName) != 0;

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);

        public static bool GetKeyDown(KeyCode key) => down.Contains("key:" + key);

        public static string[] GetJoystickNames() => joysticks;
    }
}
