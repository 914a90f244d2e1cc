// Stand-in for UnityEngine.Input: keys and buttons held as the host says; presses and releases show in the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        LeftShift = 304, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        // "name" for buttons, "#code" for keys
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>(), released = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        static string Key(KeyCode k) => "#" + (int)k;

        /// <summary>Host side: hold or let go a key; the press (release) shows in the next frame.</summary>
        public static void SetKey(KeyCode key, bool isDown)
        {
            Set(Key(key), isDown);
            if (key == KeyCode.Space) Set("Jump", isDown); // Unity's default input manager: Jump is the space bar
        }

        /// <summary>Host side: hold or let go a virtual button ("Jump").</summary>
        public static void SetButton(string buttonName, bool isDown) => Set(buttonName, isDown);

        static void Set(string id, bool isDown)
        {
            if (isDown == held.Contains(id)) return;
            if (isDown) { held.Add(id); pressed.Add(id); }
            else { held.Remove(id); released.Add(id); }
        }

        internal static void Clear() { held.Clear(); pressed.Clear(); released.Clear(); down.Clear(); up.Clear(); }

        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            down.UnionWith(pressed); up.UnionWith(released);
            pressed.Clear(); released.Clear();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(Key(key));
        public static bool GetKeyUp(KeyCode key) => up.Contains(Key(key));
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    }
}
