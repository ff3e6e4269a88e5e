// Stand-in for Unity's Debug, Application, PlayerPrefs, Resources, AsyncOperation and SceneManagement: console logging, a data folder, prefs in a file, host-registered assets and scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => true;
        static string Str(object m) => m == null ? "Null" : (m is Object o && Object.IsNull(o)) ? "null" : m.ToString();
        public static void Log(object message) => Console.Out.WriteLine(Str(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + Str(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogWarningFormat(Object context, string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + Str(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => LogError(string.Format(format, args));
        // Without the runtime's reflection frames under the script's own: those change from run to run (interpreted or emitted invoke).
        public static void LogException(Exception exception)
        {
            string s = exception.ToString();
            int cut = s.IndexOf(Environment.NewLine + "   at System.Reflection.", StringComparison.Ordinal);
            Console.Out.WriteLine("Exception: " + (cut < 0 ? s : s.Substring(0, cut)));
        }
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void LogAssertion(object message) => LogError(message);
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void Assert(bool condition) { }
        public static void Assert(bool condition, object message) { }
        public static void Assert(bool condition, string message) { }
        public static void Break() { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
        WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32, Stadia = 34
    }

    public static class Application
    {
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
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => Path.GetTempPath();
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isFocused => true;
        public static bool isMobilePlatform => false;
        public static bool isConsolePlatform => false;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string version => "1.0";
        public static string productName => "Game";
        public static string companyName => "DefaultCompany";
        public static string unityVersion => "2019.4.0f1";
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static event Action quitting;
        public static void Quit() => Quit(0);
        public static void Quit(int exitCode)
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
            quitting?.Invoke();
        }
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
        internal static void ResetState() { targetFrameRate = -1; runInBackground = false; }
    }

    public enum SystemLanguage { English = 10, French = 14, German = 15, Spanish = 34, Unknown = 42 }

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

        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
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
        public static T Load<T>(string path) where T : Object => (T)As(Load(path), typeof(T));
        static Object As(Object o, Type type)
        {
            if (o == null) return null;
            if (type.IsInstanceOfType(o)) return o;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type type)
        {
            var k = Key(path);
            return s_Assets.Where(kv => k.Length == 0 || kv.Key == k || kv.Key.StartsWith(k + "/")).Select(kv => As(kv.Value, type)).Where(o => o != null).ToArray();
        }
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { m_Asset = Load(path, type), m_Done = true };
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_Done = true };
        public static void UnloadAsset(Object asset) { }
        internal static void ResetState() => s_Assets.Clear();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal float m_Progress;
        bool m_Allow = true;
        public bool isDone => m_Done;
        public float progress => m_Done ? 1f : m_Progress;
        public int priority { get; set; }
        public bool allowSceneActivation { get => m_Allow; set => m_Allow = value; }
        public event Action<AsyncOperation> completed;
        internal void Complete() { m_Done = true; m_Progress = 1f; completed?.Invoke(this); }
    }
    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public enum UnloadSceneOptions { None = 0, UnloadAllEmbeddedSceneObjects = 1 }

    public struct Scene : IEquatable<Scene>
    {
        readonly int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        public int handle => m_Handle;
        SceneManager.SceneData Data => SceneManager.Get(m_Handle);
        public string name => Data?.Name;
        public int buildIndex => Data?.BuildIndex ?? -1;
        public string path => Data == null ? "" : Data.BuildIndex >= 0 ? "Assets/Scenes/" + Data.Name + ".unity" : "";
        public bool isLoaded => Data?.Loaded ?? false;
        public bool IsValid() => Data != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            int h = m_Handle;
            return Lifecycle.s_All.Where(g => !g.m_Destroyed && !g.IsAsset && g.transform.parent == null && g.m_SceneHandle == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene o) => m_Handle == o.m_Handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        internal class SceneData { public int Handle; public string Name; public int BuildIndex; public bool Loaded; }
        internal const int DontDestroyHandle = -1;
        static readonly List<KeyValuePair<string, Action>> s_Registered = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
        static int s_NextHandle = 2, s_Active = 1, s_Loading;
        class Pending { public int Index; public LoadSceneMode Mode; public AsyncOperation Op; }
        static readonly List<Pending> s_Pending = new List<Pending>();

        static SceneManager() { Init(); }
        static void Init()
        {
            s_Scenes.Clear();
            s_Scenes[DontDestroyHandle] = new SceneData { Handle = DontDestroyHandle, Name = "DontDestroyOnLoad", BuildIndex = -1, Loaded = true };
            s_Scenes[1] = new SceneData { Handle = 1, Name = "", BuildIndex = -1, Loaded = true };
            s_NextHandle = 2; s_Active = 1; s_Loading = 0;
        }
        internal static SceneData Get(int h) => s_Scenes.TryGetValue(h, out var d) ? d : null;
        internal static int CurrentCreateHandle => s_Loading != 0 ? s_Loading : s_Active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        // host API: register a scene builder; build index = registration order
        public static void RegisterScene(string name, Action build)
        {
            int i = s_Registered.FindIndex(kv => kv.Key == name);
            if (i >= 0) s_Registered[i] = new KeyValuePair<string, Action>(name, build);
            else s_Registered.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static int sceneCountInBuildSettings => s_Registered.Count;
        public static int sceneCount => s_Scenes.Values.Count(s => s.Handle > 0 && s.Loaded);
        public static Scene GetActiveScene() => new Scene(s_Active);
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded || scene.handle <= 0) return false;
            var old = GetActiveScene(); s_Active = scene.handle;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        public static Scene GetSceneAt(int index) => new Scene(s_Scenes.Values.Where(s => s.Handle > 0 && s.Loaded).OrderBy(s => s.Handle).ElementAt(index).Handle);
        public static Scene GetSceneByName(string name) => new Scene(s_Scenes.Values.Where(s => s.Handle > 0 && s.Loaded && s.Name == name).Select(s => s.Handle).FirstOrDefault());
        public static Scene GetSceneByBuildIndex(int index) => new Scene(s_Scenes.Values.Where(s => s.Handle > 0 && s.Loaded && s.BuildIndex == index).Select(s => s.Handle).FirstOrDefault());
        public static void MoveGameObjectToScene(GameObject go, Scene scene) { if (go) go.transform.root.gameObject.m_SceneHandle = scene.handle; }

        static int IndexOf(string name)
        {
            int i = s_Registered.FindIndex(kv => kv.Key == name);
            if (i < 0 && name != null) i = s_Registered.FindIndex(kv => kv.Key == Path.GetFileNameWithoutExtension(name));
            return i;
        }

        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName), LoadSceneMode.Single, sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(IndexOf(sceneName), mode, sceneName);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single, null);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(sceneBuildIndex, mode, null);
        static void LoadScene(int index, LoadSceneMode mode, string name)
        {
            if (!Check(index, name)) return;
            if (Engine.s_InFrame) s_Pending.Add(new Pending { Index = index, Mode = mode });
            else DoLoad(index, mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(IndexOf(sceneName), LoadSceneMode.Single, sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(IndexOf(sceneName), mode, sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single, null);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(sceneBuildIndex, mode, null);
        static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode, string name)
        {
            if (!Check(index, name)) return null;
            var op = new AsyncOperation();
            s_Pending.Add(new Pending { Index = index, Mode = mode, Op = op });
            return op;
        }
        static bool Check(int index, string name)
        {
            if (index >= 0 && index < s_Registered.Count) return true;
            Debug.LogError(name != null
                ? "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded."
                : "Cannot load scene: Invalid scene name (empty string) and invalid build index " + index);
            return false;
        }

        public static AsyncOperation UnloadSceneAsync(string name) => UnloadSceneAsync(GetSceneByName(name));
        public static AsyncOperation UnloadSceneAsync(int index) => UnloadSceneAsync(GetSceneByBuildIndex(index));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation();
            if (scene.IsValid() && scene.handle > 0) Unload(scene.handle);
            op.Complete();
            return op;
        }
        static void Unload(int handle)
        {
            foreach (var g in new Scene(handle).GetRootGameObjects()) Lifecycle.DestroyNow(g);
            var d = Get(handle);
            if (d != null) { sceneUnloaded?.Invoke(new Scene(handle)); d.Loaded = false; s_Scenes.Remove(handle); }
        }

        internal static void ProcessPending()
        {
            if (s_Pending.Count == 0) return;
            foreach (var p in s_Pending.ToList())
            {
                if (p.Op != null && !p.Op.allowSceneActivation) { p.Op.m_Progress = 0.9f; continue; }
                s_Pending.Remove(p);
                DoLoad(p.Index, p.Mode);
                p.Op?.Complete();
            }
        }

        static void DoLoad(int index, LoadSceneMode mode)
        {
            var entry = s_Registered[index];
            if (mode == LoadSceneMode.Single)
            {
                foreach (var g in Lifecycle.s_All.Where(g => !g.m_Destroyed && !g.IsAsset && g.transform.parent == null && g.m_SceneHandle != DontDestroyHandle).ToList())
                    Lifecycle.DestroyNow(g);
                foreach (var d in s_Scenes.Values.Where(s => s.Handle > 0).ToList()) { sceneUnloaded?.Invoke(new Scene(d.Handle)); d.Loaded = false; s_Scenes.Remove(d.Handle); }
            }
            var data = new SceneData { Handle = s_NextHandle++, Name = entry.Key, BuildIndex = index, Loaded = true };
            s_Scenes[data.Handle] = data;
            var old = GetActiveScene();
            if (mode == LoadSceneMode.Single) { s_Active = data.Handle; Time.s_LevelLoad = Time.s_Time; }
            Lifecycle.BeginDefer();
            s_Loading = data.Handle;
            try { entry.Value?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { s_Loading = 0; Lifecycle.EndDefer(); }
            if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, new Scene(data.Handle));
            var h = sceneLoaded;
            if (h != null) foreach (UnityAction<Scene, LoadSceneMode> a in h.GetInvocationList()) { try { a(new Scene(data.Handle), mode); } catch (Exception e) { Debug.LogException(e); } }
        }

        internal static void ResetState()
        {
            s_Registered.Clear(); s_Pending.Clear(); Init();
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }
    }
}
