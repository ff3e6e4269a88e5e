/*
 * Parses console lines into commands: stepping frames, driving a Rewired player's actions, holding
 * keys and mouse buttons, clicking and setting UI controls, pointing the cursor at a ground spot,
 * and printing reports. Run dispatches on the first word; "player N ..." reruns the rest of the
 * line for that player id. State joins the scene, player, enemy and statistics details with the
 * State strings of the other example classes into one line. An aim target lives in static fields,
 * and a frame-start handler registered in the static constructor reapplies it until a reset.
 * WatchQuit records who asked to quit, and StopIfQuit prints that once.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DORSARA;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace Example
{
    // The typed commands: frames N, press/release ACTION, axis ACTION VALUE, click NAME [N], aim X Z, state, quit.
    public static class Commands
    {
        /// <summary>
        /// Filled by the quitting handler; stays null until a quit happens.
        /// </summary>
        static string _quitBy;
        static bool _quitShown;

        // Remembers which game code asked Application.Quit (the first frame outside the engine stand-ins).
        public static void WatchQuit()
        {
            Application.quitting += () =>
            {
                // GetFrames may return null, so an empty array stands in and the caller becomes
                // "unknown".
                var frames = new StackTrace().GetFrames() ?? new StackFrame[0];
                // Takes the first method, walking outward from the handler, that is declared in
                // the assembly holding GlobalGameStatistics; the null check skips frames that have
                // no method.
                var caller = frames.Select(f => f.GetMethod()).FirstOrDefault(m => m?.DeclaringType != null
                    && m.DeclaringType.Assembly == typeof(GlobalGameStatistics).Assembly);
                _quitBy = caller == null ? "unknown" : caller.DeclaringType.FullName + "." + caller.Name;
            };
        }

        public static bool StopIfQuit()
        {
            // Returns false while no quit is requested; after a quit every call returns true, but
            // the message is printed only on the first one.
            if (!Engine.QuitRequested || _quitShown) return Engine.QuitRequested;
            _quitShown = true;
            string why = _quitBy != null && _quitBy.Contains("SteamShitBase")
                ? " (Steam launch check: Client.RestartIfNecessary answered true, the game was not started by Steam)" : "";
            Console.WriteLine("> quit requested by the game: Application.Quit from " + (_quitBy ?? "unknown") + why);
            return true;
        }

        static int _player;
        /// <summary>
        /// Resolved on each use, so a "player" prefix changes which Rewired player press, release
        /// and axis act on.
        /// </summary>
        static Rewired.Player P => ReInput.players.GetPlayer(_player);

        // Runs one command and prints what happened; false ends the session.
        public static bool Run(string line)
        {
            var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            string cmd = a[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "frames":
                        // With no count, one frame is run. The loop stops early once the game
                        // requests a quit, so "frames 60" with a quit during the tenth step
                        // reports "ran 10".
                        int n = a.Length > 1 ? int.Parse(a[1]) : 1, ran = 0;
                        string before = SceneManager.GetActiveScene().name;
                        for (; ran < n && !Engine.QuitRequested; ran++) Engine.Step();
                        string after = SceneManager.GetActiveScene().name;
                        // The scene names are compared so that a load during the steps shows as
                        // "before -> after".
                        Say("ran " + ran + " frames (t=" + F(Time.time) + "s)" + (before != after ? ", scene " + before + " -> " + after : ", scene " + after));
                        return true;
                    case "press": P.Press(a[1]); Say("pressed " + a[1]); return true;
                    case "release": P.Release(a[1]); Say("released " + a[1]); return true;
                    case "axis":
                        // Invariant culture, so "0.5" parses the same whatever the machine's
                        // locale.
                        P.SetAxis(a[1], float.Parse(a[2], CultureInfo.InvariantCulture));
                        Say("axis " + a[1] + " = " + a[2]); return true;
                    // Click names can hold spaces, so the remaining words are joined back
                    // together.
                    case "click": Click(string.Join(" ", a.Skip(1))); return true;
                    case "set": Set(a[1], a[2]); return true;
                    case "aim": Aim(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture)); return true;
                    case "state": Say(State()); return true;
                    case "controller": Say(PlayerExtras.Controller(a.Length > 1 ? a[1] : null)); return true;
                    case "key": case "keyup": Key(a[1], cmd == "key"); return true;
                    case "mouse": case "mouseup": Input.HoldMouse(int.Parse(a[1]), cmd == "mouse"); Say(cmd + " " + a[1]); return true;
                    case "show": Say(Show(string.Join(" ", a.Skip(1)))); return true;
                    case "quit": Say("quit"); return false;
                    // "player 1 press Fire" runs "press Fire" as player 1; the finally block puts
                    // the player back to 0 on return or exception.
                    case "player": _player = int.Parse(a[1]); try { return Run(string.Join(" ", a.Skip(2))); } finally { _player = 0; }
                    default: Say("unknown command: " + line); return true;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Say("bad command: " + line);
                return true;
            }
        }

        static void Say(string s) => Console.WriteLine("> " + s);
        /// <summary>
        /// Rounds to two decimals, and adding 0f turns a rounded -0 into +0, so -0.001 prints as
        /// "0". "0.##" drops trailing zeros, so 2.50 prints as "2.5".
        /// </summary>
        internal static string F(float f) => ((float)Math.Round(f, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);
        internal static string V(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";

        // click NAME [N]: the Nth (default first) active Button (or Toggle, which it switches) whose object is named NAME or whose label reads NAME.
        public static bool Click(string arg)
        {
            int index = 0;
            var parts = arg.Split(' ');
            // A trailing integer counts as the index only when there are at least two words:
            // "click Play 1" picks the second match for "Play", while "click 3" looks for the name
            // "3".
            if (parts.Length > 1 && int.TryParse(parts[parts.Length - 1], out var k)) { index = k; arg = string.Join(" ", parts.Take(parts.Length - 1)); }
            var buttons = UnityEngine.Object.FindObjectsOfType<Button>().Concat<Selectable>(UnityEngine.Object.FindObjectsOfType<Toggle>()).ToArray();
            // Exact object names are tried first; only if none match does the search fall back to
            // child Text labels, compared without case.
            var matches = buttons.Where(b => b.gameObject.name == arg).ToList();
            if (matches.Count == 0)
                matches = buttons.Where(b => b.GetComponentsInChildren<Text>().Any(t => string.Equals(t.text, arg, StringComparison.OrdinalIgnoreCase))).ToList();
            if (index >= matches.Count) { Say("no active button " + arg); return false; }
            var button = matches[index];
            if (!button.IsInteractable()) { Say(arg + " is not interactable"); return false; }
            string scene = SceneManager.GetActiveScene().name;
            // The click goes straight to the object through the event system, and the scene check
            // reports a change that happens within the click.
            ExecuteEvents.Execute(button.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            string now = SceneManager.GetActiveScene().name;
            Say("clicked " + button.gameObject.name + (button is Toggle t ? ", now " + (t.isOn ? "on" : "off") : "") + (scene != now ? ", scene " + scene + " -> " + now : ""));
            return true;
        }

        // set NAME VALUE: the active Dropdown (option index) or Slider named NAME takes VALUE as a user picks it.
        public static bool Set(string name, string value)
        {
            // The first Dropdown or Slider with that exact object name; other Selectables of the
            // same name are skipped.
            var selectable = UnityEngine.Object.FindObjectsOfType<Selectable>().FirstOrDefault(c => c.gameObject.name == name && (c is Dropdown || c is Slider));
            if (selectable == null) { Say("no active dropdown or slider " + name); return false; }
            if (!selectable.IsInteractable()) { Say(name + " is not interactable"); return false; }
            // The value printed is read back from the control after assignment, so a Slider shows
            // its value clamped to its range.
            if (selectable is Dropdown d) { d.value = int.Parse(value); Say(name + " = " + d.value); }
            else { var sl = (Slider)selectable; sl.value = float.Parse(value, CultureInfo.InvariantCulture); Say(name + " = " + F(sl.value)); }
            return true;
        }

        // aim X Z: the player's hardware-cursor mode (MouseMode 2) takes the point at depth nearClipPlane + 20 under
        // Input.mousePosition (Camera.ScreenToWorldPoint); the mouse goes where that point lies straight above or below
        // the ground point (X, 0, Z) (the level camera sits 20 above the point it frames, so the crosshair lies a little
        // under the ground), and stays over it while the camera moves, as a hand keeps the cursor on a target, until
        // the next aim or another scene.
        static Vector3? _aimAt;
        /// <summary>
        /// Remembered so that the frame handler stops steering the mouse once another scene is
        /// active.
        /// </summary>
        static string _aimScene;

        static Commands()
        {
            // Each frame start moves the mouse back over the target, as long as a main camera
            // exists and the aim's scene is still active.
            Engine.FrameStarted += () => { if (_aimAt != null && Camera.main != null && SceneManager.GetActiveScene().name == _aimScene) Mouse(Camera.main, _aimAt.Value); };
            Engine.Resetting += () => _aimAt = null;
        }

        public static void Aim(float x, float z)
        {
            var player = UnityEngine.Object.FindObjectOfType<PlayerBase>();
            var cam = Camera.main;
            if (player == null || cam == null) { Say("no player or camera to aim with"); return; }
            // the mode is the setting the options write; the player reads it again as after a pause
            PlayerPrefs.SetInt("MouseMode", 2);
            // Invokes the private SetLegacyMouse so that the crosshair script rereads the mode
            // just written.
            typeof(PlayerBaseCrosshair).GetMethod("SetLegacyMouse", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(player.GetComponent<PlayerBaseCrosshair>(), null);
            _aimAt = new Vector3(x, 0, z);
            _aimScene = SceneManager.GetActiveScene().name;
            var screen = Mouse(cam, _aimAt.Value);
            Say("mouse at screen (" + F(screen.x) + ", " + F(screen.y) + "), crosshair to " + V(cam.ScreenToWorldPoint(screen)));
        }

        static Vector3 Mouse(Camera cam, Vector3 at)
        {
            Vector3 c = cam.transform.position, f = cam.transform.forward;
            float depth = cam.nearClipPlane + 20f;
            // Solves (P - c)·f = depth for P = (x, y, z): y = c.y + (depth - dx·f.x - dz·f.z) /
            // f.y. With the camera at (0, 20, 0) looking straight down and nearClipPlane 0.3,
            // depth is 20.3 and y = 20 - 20.3 = -0.3. With a nearly horizontal forward, y falls
            // back to 0.
            float y = Mathf.Abs(f.y) > 1e-4f ? c.y + (depth - (at.x - c.x) * f.x - (at.z - c.z) * f.z) / f.y : 0f;
            var screen = cam.WorldToScreenPoint(new Vector3(at.x, y, at.z));
            // Only screen x and y are kept; the mouse position has no depth.
            Input.SetMousePosition(new Vector3(screen.x, screen.y, 0));
            return screen;
        }

        // key NAME / keyup NAME: holds a keyboard key (KeyCode name) down or lets it go; mouse N / mouseup N: the same for a mouse button.
        static void Key(string name, bool down)
        {
            // Key names are matched without case, so "space" holds KeyCode.Space.
            if (!Enum.TryParse<KeyCode>(name, true, out var key)) { Say("no key " + name); return; }
            Input.Hold(key, down);
            Say((down ? "key " : "keyup ") + key);
        }

        // show NAME: an active object's place and turn, and the value of its light, text, slider, post volume and frame cap.
        public static string Show(string name)
        {
            var go = GameObject.Find(name);
            if (go == null) return "no active object " + name;
            var s = name + " at " + V(go.transform.position) + " turn " + V(go.transform.eulerAngles);
            var light = go.GetComponent<Light>();
            if (light != null) s += ", light " + F(light.intensity);
            var text = go.GetComponent<Text>();
            if (text != null) s += ", text \"" + text.text + "\"";
            var slider = go.GetComponent<Slider>();
            if (slider != null) s += ", slider " + F(slider.value);
            var volume = go.GetComponent<UnityEngine.Rendering.PostProcessing.PostProcessVolume>();
            if (volume != null) s += ", volume weight " + F(volume.weight);
            var layer = go.GetComponent<UnityEngine.Rendering.PostProcessing.PostProcessLayer>();
            if (layer != null) s += ", grayscale blend " + F(layer.context.propertySheets.Get(Shader.Find("Hidden/Custom/Grayscale")).properties.GetFloat("_Blend"));
            // Only the presence of FPSCap is checked; the rate shown is the global
            // Application.targetFrameRate.
            if (go.GetComponent<FPSCap>() != null) s += ", target frame rate " + Application.targetFrameRate;
            return s;
        }

        public static string State()
        {
            var s = "scene " + SceneManager.GetActiveScene().name + ", timeScale " + F(Time.timeScale);
            var player = UnityEngine.Object.FindObjectOfType<PlayerBase>();
            if (player != null)
            {
                s += ", player " + player.PlayerState + " at " + V(player.transform.position) + " crosshair " + V(player.CrosshairPosition);
                var w = player.WeaponMain;
                s += w != null && w.WeaponItemData != null ? ", weapon " + w.WeaponItemData.ItemName + " clip " + w.Clip + " ammo " + w.Ammo : ", no weapon";
            }
            var enemies = GlobalEnemyManager.Instance;
            if (enemies != null)
            {
                s += ", enemies alive " + enemies.EnemiesAlive + "/" + enemies.TotalEnemies;
                // Null entries are skipped, so destroyed enemies left in the list do not throw.
                if (enemies.EnemiesAlive > 0) s += " at " + string.Join(" ", enemies._enemiesAlive.Where(e => e != null).Select(e => e.name + " " + e.EnemyState + " " + V(e.transform.position)));
            }
            s += Bosses.State();
            s += Enemies.State();
            var g = GlobalGameStatistics.Instance;
            if (g != null)
            {
                s += ", points " + g.PlayerGamePoints + ", difficulty " + g.GetDiffuculty() + ", levels unlocked " + g._playerData.LevelsUnlocked;
                // CurrentLevel is clamped into the LevelData bounds, so a current level of -1
                // reads entry 0.
                var st = g._playerData.LevelData[Mathf.Clamp(g.CurrentLevel, 0, g._playerData.LevelData.Length - 1)];
                if (st != null)
                    s += ", level " + g.CurrentLevel + " [time " + F(st.TimeComplete) + " best " + F(st.BestTime) + " kills " + st.EnemiesKilled
                         + " shots " + st.BulletsFired + " deaths " + st.TimesDied + " completed " + st.LevelCompleted
                         + ", challenges time " + st.IsChallengeTimeComplete + " slowmo " + st.IsChallengeSlowMoComplete + " one-shot " + st.IsChallengeAimComplete + "]";
            }
            s += World.State();
            // the level end screen: its stat rows as they read, and the three challenges with the points they gave
            var end = UnityEngine.Object.FindObjectOfType<LevelDataBaseUI>();
            if (end != null)
            {
                // Rows with an empty name are skipped, and each name is joined to its value with
                // no separator.
                var rows = end.GetComponentsInChildren<SliderLevelStats>().Where(r => r._nameText != null && r._nameText.text != "")
                    .Select(r => r._nameText.text + r._valueText.text);
                s += ", end screen [" + string.Join(", ", rows) + "]";
            }
            s += Steam.State();
            s += CameraCoop.State();
            s += Options.State();
            s += MusicPrompts.State();
            // Reports the UI object currently selected, when an EventSystem exists.
            var sel = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            if (sel != null) s += ", selected " + sel.name;
            return s;
        }
    }
}
