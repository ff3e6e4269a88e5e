// Stand-in for Unity's Screen, Resolution, Cursor, QualitySettings and the old Input manager (Input, KeyCode).
// Screen is 1920x1080 by default and keeps what SetResolution sets. Input reads nothing from a device:
// it is all false/zero, except the mouse position and the keys and mouse buttons that the host holds down
// (host API, not Unity: Input.SetMousePosition, Input.Hold, Input.HoldMouse), and the named buttons they make.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 },
        };
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class QualitySettings
    {
        static int level = 5;
        public static int vSyncCount { get; set; } = 1;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
    }

    public enum KeyCode { Space = 32, E = 101, Q = 113, LeftControl = 306 }

    public static class Input
    {
        static readonly HashSet<object> held = new HashSet<object>(), previous = new HashSet<object>();
        static Input()
        {
            Engine.FrameEnded += () => { previous.Clear(); previous.UnionWith(held); };
            Engine.Resetting += () => { held.Clear(); previous.Clear(); mousePosition = Vector3.zero; };
        }

        public static Vector3 mousePosition { get; private set; }

        // Host API (not Unity).
        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        public static void Hold(KeyCode key, bool down) => Hold((object)key, down);
        public static void HoldMouse(int button, bool down) => Hold("mouse" + button, down);
        static void Hold(object k, bool down) { if (down) held.Add(k); else held.Remove(k); }

        static bool Down(object k) => held.Contains(k) && !previous.Contains(k);

        public static bool GetKeyDown(KeyCode key) => Down(key);
        public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
        public static bool GetMouseButtonDown(int button) => Down("mouse" + button);
        // the named buttons of Unity's default input settings that the scripts ask for: Fire1 is left ctrl or mouse 0
        static readonly Dictionary<string, object[]> buttons = new Dictionary<string, object[]>
        {
            { "Fire1", new object[] { KeyCode.LeftControl, "mouse0" } },
        };
        public static bool GetButtonDown(string buttonName) => buttons.TryGetValue(buttonName, out var keys) && System.Array.Exists(keys, Down);
    }
}
