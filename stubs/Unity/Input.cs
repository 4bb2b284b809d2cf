// Stand-in for the Unity engine (UnityEngine): Input answers from the keys the start or a test feeds in for the
// current frame. Buttons: "Submit" (Return), "Cancel" (Escape), "Jump" (Space), "X" (X).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Return, Escape, Space, Backspace, Tab,
        UpArrow, DownArrow, LeftArrow, RightArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>
        {
            { "Submit", new[] { KeyCode.Return, KeyCode.KeypadEnter } },
            { "Cancel", new[] { KeyCode.Escape } },
            { "Jump", new[] { KeyCode.Space } },
            { "X", new[] { KeyCode.X } },
        };

        /// <summary>A key or button name: a KeyCode name, or Submit, Cancel, Jump.</summary>
        public static KeyCode Parse(string name) =>
            buttons.TryGetValue(name, out KeyCode[] keys) ? keys[0] : (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

        /// <summary>Sets the keys held during the next frame; keys not held any more are released.</summary>
        public static void SetHeld(IEnumerable<KeyCode> keys)
        {
            var now = new HashSet<KeyCode>(keys);
            down.Clear();
            up.Clear();
            foreach (var k in now) if (!held.Contains(k)) down.Add(k);
            foreach (var k in held) if (!now.Contains(k)) up.Add(k);
            held.Clear();
            held.UnionWith(now);
        }

        internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); }

        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        static bool Any(string name, HashSet<KeyCode> set) =>
            buttons.TryGetValue(name, out KeyCode[] keys) && Array.Exists(keys, set.Contains);
        public static bool GetButton(string name) => Any(name, held);
        public static bool GetButtonDown(string name) => Any(name, down);
        public static bool GetButtonUp(string name) => Any(name, up);
    }
}
