// Stand-in for Unity's Debug, Application, PlayerPrefs, Resources, AsyncOperation and SceneManagement: console logging, a data folder, prefs in a file, host-registered assets and scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Debug
    {
        static string Str(object m) => m == null ? "Null" : (m is Object o && Object.IsNull(o)) ? "null" : m.ToString();
        public static void Log(object message) => Console.Out.WriteLine(Str(message));
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + Str(message));
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + Str(message));
        /// <summary>
        /// The context object is dropped here, while Unity uses it to highlight that object in the
        /// editor's Console.
        /// </summary>
        public static void LogError(object message, Object context) => LogError(message);
        // Without the runtime's reflection frames under the script's own: those change from run to run (interpreted or emitted invoke).
        public static void LogException(Exception exception)
        {
            string s = exception.ToString();
            int cut = s.IndexOf(Environment.NewLine + "   at System.Reflection.", StringComparison.Ordinal);
            Console.Out.WriteLine("Exception: " + (cut < 0 ? s : s.Substring(0, cut)));
        }
        /// <summary>
        /// This stub draws nothing, while Unity draws the ray in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
    }

    public static class Application
    {
        /// <summary>
        /// The folder comes from the GAME_DATA_PATH environment variable, or else a folder in the
        /// user's home, and is created on each read; Unity gives a fixed folder per application.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// This value is fixed in the stub, while Unity reports the platform the player actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static int targetFrameRate { get; set; } = -1;
        public static event Action quitting;
        public static void Quit() => Quit(0);
        /// <summary>
        /// This only logs, sets Engine.QuitRequested and raises quitting, and it ignores exitCode;
        /// Unity's player shuts the process down with that exit code.
        /// </summary>
        public static void Quit(int exitCode)
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
            quitting?.Invoke();
        }
        internal static void ResetState() { targetFrameRate = -1; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_File;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, object> Values
        {
            get
            {
                var f = FilePath;
                if (s_Values != null && s_File == f) return s_Values;
                s_File = f; s_Values = new Dictionary<string, object>();
                if (File.Exists(f))
                    foreach (var line in File.ReadAllLines(f))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        string key = Unescape(parts[1]), val = Unescape(parts[2]);
                        switch (parts[0])
                        {
                            case "i": s_Values[key] = int.Parse(val, CultureInfo.InvariantCulture); break;
                            case "f": s_Values[key] = float.Parse(val, CultureInfo.InvariantCulture); break;
                            default: s_Values[key] = val; break;
                        }
                    }
                return s_Values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each set rewrites the whole file at once, while Unity keeps changes in memory until Save
        /// is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void Save()
        {
            var vals = Values;
            var sb = new StringBuilder();
            foreach (var kv in vals)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            File.WriteAllText(s_File, sb.ToString());
        }
        internal static void ResetState() { s_Values = null; s_File = null; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static string Key(string path) => (path ?? "").Replace('\\', '/').Trim('/');

        // host API: register an asset under a Resources path (GameObjects become prefab assets)
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go && !go.IsAsset) Engine.MakePrefab(go);
            s_Assets[Key(path)] = asset;
        }
        public static Object Load(string path) => s_Assets.TryGetValue(Key(path), out var o) && !Object.IsNull(o) ? o : null;
        public static Object Load(string path, Type type) => As(Load(path), type);
        static Object As(Object o, Type type)
        {
            if (o == null) return null;
            if (type.IsInstanceOfType(o)) return o;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }
        /// <summary>
        /// This unloads nothing and returns a bare AsyncOperation, while Unity frees the loaded
        /// assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
        internal static void ResetState() => s_Assets.Clear();
    }

    public class AsyncOperation : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene : IEquatable<Scene>
    {
        readonly int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        SceneManager.SceneData Data => SceneManager.Get(m_Handle);
        public string name => Data?.Name;
        public int buildIndex => Data?.BuildIndex ?? -1;
        public bool Equals(Scene o) => m_Handle == o.m_Handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        internal class SceneData { public int Handle; public string Name; public int BuildIndex; }
        internal const int DontDestroyHandle = -1;
        static readonly List<KeyValuePair<string, Action>> s_Registered = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
        static int s_NextHandle = 2, s_Active = 1, s_Loading;
        class Pending { public int Index; public LoadSceneMode Mode; }
        static readonly List<Pending> s_Pending = new List<Pending>();

        static SceneManager() { Init(); }
        static void Init()
        {
            s_Scenes.Clear();
            s_Scenes[DontDestroyHandle] = new SceneData { Handle = DontDestroyHandle, Name = "DontDestroyOnLoad", BuildIndex = -1 };
            s_Scenes[1] = new SceneData { Handle = 1, Name = "", BuildIndex = -1 };
            s_NextHandle = 2; s_Active = 1; s_Loading = 0;
        }
        internal static SceneData Get(int h) => s_Scenes.TryGetValue(h, out var d) ? d : null;
        internal static int CurrentCreateHandle => s_Loading != 0 ? s_Loading : s_Active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // host API: register a scene builder; build index = registration order
        public static void RegisterScene(string name, Action build)
        {
            int i = s_Registered.FindIndex(kv => kv.Key == name);
            if (i >= 0) s_Registered[i] = new KeyValuePair<string, Action>(name, build);
            else s_Registered.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static Scene GetActiveScene() => new Scene(s_Active);

        static int IndexOf(string name)
        {
            int i = s_Registered.FindIndex(kv => kv.Key == name);
            if (i < 0 && name != null) i = s_Registered.FindIndex(kv => kv.Key == Path.GetFileNameWithoutExtension(name));
            return i;
        }

        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName), LoadSceneMode.Single, sceneName);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single, null);
        static void LoadScene(int index, LoadSceneMode mode, string name)
        {
            if (!Check(index, name)) return;
            if (Engine.s_InFrame) s_Pending.Add(new Pending { Index = index, Mode = mode });
            else DoLoad(index, mode);
        }
        static bool Check(int index, string name)
        {
            if (index >= 0 && index < s_Registered.Count) return true;
            Debug.LogError(name != null
                ? "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded."
                : "Cannot load scene: Invalid scene name (empty string) and invalid build index " + index);
            return false;
        }

        internal static void ProcessPending()
        {
            if (s_Pending.Count == 0) return;
            foreach (var p in s_Pending.ToList())
            {
                s_Pending.Remove(p);
                DoLoad(p.Index, p.Mode);
            }
        }

        static void DoLoad(int index, LoadSceneMode mode)
        {
            var entry = s_Registered[index];
            if (mode == LoadSceneMode.Single)
            {
                foreach (var g in Lifecycle.s_All.Where(g => !g.m_Destroyed && !g.IsAsset && g.transform.parent == null && g.m_SceneHandle != DontDestroyHandle).ToList())
                    Lifecycle.DestroyNow(g);
                foreach (var d in s_Scenes.Values.Where(s => s.Handle > 0).ToList()) s_Scenes.Remove(d.Handle);
            }
            var data = new SceneData { Handle = s_NextHandle++, Name = entry.Key, BuildIndex = index };
            s_Scenes[data.Handle] = data;
            if (mode == LoadSceneMode.Single) { s_Active = data.Handle; Time.s_LevelLoad = Time.s_Time; }
            Lifecycle.BeginDefer();
            s_Loading = data.Handle;
            try { entry.Value?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { s_Loading = 0; Lifecycle.EndDefer(); }
            var h = sceneLoaded;
            if (h != null) foreach (UnityAction<Scene, LoadSceneMode> a in h.GetInvocationList()) { try { a(new Scene(data.Handle), mode); } catch (Exception e) { Debug.LogException(e); } }
        }

        internal static void ResetState()
        {
            s_Registered.Clear(); s_Pending.Clear(); Init();
            sceneLoaded = null;
        }
    }
}
