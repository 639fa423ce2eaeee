// Part of the Unity engine stand-in (working replacement): Input fed by the host one frame at a time, KeyCode, Screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    public sealed class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>
        /// Keys and buttons last one Step only, so unlike Unity GetKey equals GetKeyDown and
        /// GetButton equals GetButtonDown.
        /// </summary>
        public static bool GetKey(KeyCode key) { return Engine.s_Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Engine.s_Keys.Contains(key); }
        public static bool GetKey(string name) { return GetKey(ToKeyCode(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(ToKeyCode(name)); }
        public static bool GetButton(string buttonName) { return Engine.s_Buttons.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return Engine.s_Buttons.Contains(buttonName); }

        /// <summary>
        /// Holds fewer names than Unity, so names such as "left shift" throw here.
        /// </summary>
        static readonly Dictionary<string, KeyCode> s_Names = new Dictionary<string, KeyCode>
        {
            { "space", KeyCode.Space }, { "escape", KeyCode.Escape }, { "return", KeyCode.Return }, { "enter", KeyCode.Return },
            { "backspace", KeyCode.Backspace }, { "tab", KeyCode.Tab },
            { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
        };

        // Unity's key names: "space", "escape", "up", "a", "1"...
        internal static KeyCode ToKeyCode(string name)
        {
            if (name == null) return KeyCode.None;
            string n = name.ToLowerInvariant();
            KeyCode k;
            if (s_Names.TryGetValue(n, out k)) return k;
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return (KeyCode)n[0];
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return (KeyCode)n[0];
            throw new System.ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    public sealed class SleepTimeout
    {
        public const int SystemSetting = -2;
    }

    public sealed class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, unlike Unity's real screen size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
