// Stand-in for Rewired's ReInput: players and controllers that the host drives, and the controller events.
// Host API (not Rewired): ConnectJoystick, SetLastActiveController.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly ControllerHelper controllers = new ControllerHelper();
        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;
        /// <summary>
        /// No code here raises the two disconnect events; in Rewired they fire as a controller is
        /// being removed and once it is gone.
        /// </summary>
        public static event Action<ControllerStatusChangedEventArgs> ControllerPreDisconnectEvent;

        internal static int Frame;

        static ReInput()
        {
            Engine.FrameStarted += () => { Frame++; foreach (var p in players.Players) p.OnFrameStarted(); };
            Engine.FrameEnded += () => { foreach (var p in players.Players) p.OnFrameEnded(); };
            Engine.Resetting += () =>
            {
                players.Players.Clear();
                controllers.joysticks.Clear();
                ControllerConnectedEvent = null;
                ControllerDisconnectedEvent = null;
                ControllerPreDisconnectEvent = null;
            };
        }

        public static Joystick ConnectJoystick(Guid hardwareTypeGuid = default, int playerId = 0)
        {
            var joystick = new Joystick(hardwareTypeGuid);
            controllers.joysticks.Add(joystick);
            players.GetPlayer(playerId).controllers.joysticks.Add(joystick);
            ControllerConnectedEvent?.Invoke(new ControllerStatusChangedEventArgs(joystick));
            return joystick;
        }

        // Joystick: the player's first joystick, else the first connected one, else a newly connected one.
        public static void SetLastActiveController(ControllerType type, int playerId = 0)
        {
            var player = players.GetPlayer(playerId);
            Controller controller;
            switch (type)
            {
                case ControllerType.Keyboard: controller = controllers.Keyboard; break;
                case ControllerType.Mouse: controller = controllers.Mouse; break;
                case ControllerType.Joystick:
                    controller = player.controllers.joystickCount > 0 ? player.controllers.Joysticks[0]
                        : controllers.joystickCount > 0 ? controllers.Joysticks[0] : ConnectJoystick(default, playerId);
                    break;
                default: controller = new CustomController(); break;
            }
            player.controllers.SetLastActive(controller);
        }

        public sealed class PlayerHelper
        {
            internal readonly List<Player> Players = new List<Player>();

            public Player GetPlayer(int playerId)
            {
                foreach (var p in Players) if (p.id == playerId) return p;
                var player = new Player(playerId);
                Players.Add(player);
                return player;
            }
        }

        public sealed class ControllerHelper
        {
            internal readonly List<Joystick> joysticks = new List<Joystick>();
            public Keyboard Keyboard { get; } = new Keyboard();
            public Mouse Mouse { get; } = new Mouse();
            public int joystickCount => joysticks.Count;
            public IList<Joystick> Joysticks => joysticks;
        }
    }

    public class ControllerStatusChangedEventArgs : EventArgs
    {
        public ControllerStatusChangedEventArgs(Controller controller) { this.controller = controller; }
        public Controller controller { get; }
        public ControllerType controllerType => controller.type;
    }
}
