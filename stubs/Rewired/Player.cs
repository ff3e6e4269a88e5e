// Stand-in for Rewired.Player: buttons and axes per action name that the host sets; Down/Up/LongPressDown hold for one frame;
// map categories keep their enabled state and gate the actions the host assigned to them; vibration is recorded.
// Host API (not Rewired): Press, Release, SetAxis, SetActionCategories, Vibrations.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public delegate void PlayerActiveControllerChangedDelegate(Player player, Controller controller);

    public sealed class Player
    {
        sealed class ActionState
        {
            public bool held, down, up, longDown, longFired;
            public int downExpires, upExpires;
            public float axis, pressTime;
            public string[] categories;
        }

        readonly Dictionary<string, ActionState> _actions = new Dictionary<string, ActionState>();
        const float LongPressTime = 1f;

        internal Player(int id)
        {
            this.id = id;
            controllers = new ControllerHelper(this);
        }

        public int id { get; }
        public ControllerHelper controllers { get; }
        public readonly List<(int motorIndex, float motorLevel, float duration)> Vibrations = new List<(int, float, float)>();

        ActionState State(string action)
        {
            if (!_actions.TryGetValue(action, out var s)) _actions[action] = s = new ActionState();
            return s;
        }

        bool Live(string action, out ActionState s)
        {
            if (!_actions.TryGetValue(action, out s)) return false;
            // An action with no categories ignores map state here, whereas real Rewired reads an
            // action only through controller maps that are enabled.
            if (s.categories == null) return true;
            foreach (var c in s.categories) if (controllers.maps.IsEnabled(c)) return true;
            return false;
        }

        public void Press(string action)
        {
            var s = State(action);
            if (s.held) return;
            s.held = true;
            s.down = true;
            s.downExpires = ReInput.Frame + 1;
            s.pressTime = Time.unscaledTime;
            s.longFired = false;
        }

        public void Release(string action)
        {
            var s = State(action);
            if (!s.held) return;
            s.held = false;
            s.up = true;
            s.upExpires = ReInput.Frame + 1;
        }

        public void SetAxis(string action, float value) => State(action).axis = value;

        public void SetActionCategories(string action, params string[] categories) => State(action).categories = categories;

        public float GetAxis(string actionName) => Live(actionName, out var s) ? (s.axis != 0f ? s.axis : s.held ? 1f : 0f) : 0f;
        public bool GetButton(string actionName) => Live(actionName, out var s) && s.held;
        public bool GetButtonDown(string actionName) => Live(actionName, out var s) && s.down;
        public bool GetButtonUp(string actionName) => Live(actionName, out var s) && s.up;
        public bool GetButtonLongPressDown(string actionName) => Live(actionName, out var s) && s.longDown;

        /// <summary>
        /// Only appended to Vibrations; the real call drives the motors of the joysticks assigned
        /// to the player.
        /// </summary>
        public void SetVibration(int motorIndex, float motorLevel, float duration) => Vibrations.Add((motorIndex, motorLevel, duration));

        internal void OnFrameStarted()
        {
            foreach (var s in _actions.Values)
                if (s.held && !s.longFired && Time.unscaledTime - s.pressTime >= LongPressTime) { s.longDown = true; s.longFired = true; }
        }

        internal void OnFrameEnded()
        {
            foreach (var s in _actions.Values)
            {
                if (s.down && s.downExpires <= ReInput.Frame) s.down = false;
                if (s.up && s.upExpires <= ReInput.Frame) s.up = false;
                s.longDown = false;
            }
        }

        public sealed class ControllerHelper
        {
            readonly Player _player;
            readonly List<PlayerActiveControllerChangedDelegate> _changed = new List<PlayerActiveControllerChangedDelegate>();
            internal readonly List<Joystick> joysticks = new List<Joystick>();
            Controller _lastActive;

            internal ControllerHelper(Player player) { _player = player; }

            public MapHelper maps { get; } = new MapHelper();
            public int joystickCount => joysticks.Count;
            public IList<Joystick> Joysticks => joysticks;
            public Controller GetLastActiveController() => _lastActive;
            public void AddLastActiveControllerChangedDelegate(PlayerActiveControllerChangedDelegate callback) => _changed.Add(callback);

            internal void SetLastActive(Controller controller)
            {
                if (controller == _lastActive) return;
                _lastActive = controller;
                foreach (var d in _changed.ToArray()) d(_player, controller);
            }

            public sealed class MapHelper
            {
                readonly Dictionary<string, bool> _categories = new Dictionary<string, bool>();
                bool _all = true;

                public void SetAllMapsEnabled(bool state) { _all = state; _categories.Clear(); }
                public void SetMapsEnabled(bool state, string categoryName) => _categories[categoryName] = state;
                public bool IsEnabled(string categoryName) => _categories.TryGetValue(categoryName, out var on) ? on : _all;
            }
        }
    }
}
