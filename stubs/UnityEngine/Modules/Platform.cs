// Stand-in for Unity's Screen, Resolution, Cursor, QualitySettings and the old Input manager (Input, KeyCode).
// Screen is 1920x1080 by default and keeps what SetResolution sets. Input reads nothing from a device:
// it is all false/zero unless the host sets keys, buttons, axes and the mouse (host API, not Unity:
// Input.SetKey, Input.SetMouseButton, Input.SetButton, Input.SetAxis, Input.SetMousePosition).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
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
        public static string[] names => new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int vSyncCount { get; set; } = 1;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, E = 101, Q = 113 }

    public static class Input
    {
        static readonly HashSet<object> held = new HashSet<object>(), previous = new HashSet<object>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Input()
        {
            Engine.FrameEnded += () => { previous.Clear(); previous.UnionWith(held); };
            Engine.Resetting += () => { held.Clear(); previous.Clear(); axes.Clear(); mousePosition = Vector3.zero; };
        }

        public static Vector3 mousePosition { get; private set; }

        // Host API (not Unity).
        public static void SetKey(KeyCode key, bool down) => Set(key, down);
        public static void SetMouseButton(int button, bool down) => Set("mouse" + button, down);
        public static void SetButton(string buttonName, bool down) => Set("button:" + buttonName, down);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        static void Set(object k, bool down) { if (down) held.Add(k); else held.Remove(k); }

        static bool Down(object k) => held.Contains(k) && !previous.Contains(k);
        static bool Up(object k) => !held.Contains(k) && previous.Contains(k);

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Down(key);
        public static bool GetKeyUp(KeyCode key) => Up(key);
        public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
        public static bool GetMouseButtonDown(int button) => Down("mouse" + button);
        public static bool GetMouseButtonUp(int button) => Up("mouse" + button);
        public static bool GetButton(string buttonName) => held.Contains("button:" + buttonName);
        public static bool GetButtonDown(string buttonName) => Down("button:" + buttonName);
        public static bool GetButtonUp(string buttonName) => Up("button:" + buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    }
}
