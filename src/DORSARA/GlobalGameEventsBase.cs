/*
 * Tracks controller input for Rewired player 0, pauses and resumes the game, and maps abstract
 * button glyphs to sprites for the active input device. Awake registers the single instance and
 * subscribes to Rewired connection events, Start binds player 0, and Update re-reads that player's
 * last active controller each frame and forwards it to GlobalEventsBase. FreezeGame saves and
 * zeroes both Unity's time scale and the player's own TimeScale, and UnFreezeGame writes the saved
 * values back, so the two share the saved fields. The glyph lookups pick one configured
 * GlyphSpriteBase per GlyphType, then choose one of its sprites.
 */
using System;
using Rewired;
using UnityEngine;

namespace DORSARA
{
    public class GlobalGameEventsBase : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to run Awake; later instances keep running their Awake
        /// subscriptions but disable themselves.
        /// </summary>
        public static GlobalGameEventsBase Instance;
        public GameObject ControllerDisconnectAlertPrefab;
        /// <summary>
        /// Holds the alert created by ShowDisconnectedControlerAlert, so the hide path can destroy
        /// that same object.
        /// </summary>
        private GameObject _controllerDisconnectAlert;

        /// <summary>
        /// Gates HideDiconnectControllerAlert: with false, the alert stays up and the game stays
        /// frozen.
        /// </summary>
        private bool IsControllerConnected;

        private Rewired.Player player;
        /// <summary>
        /// Player state captured by FreezeGame and restored by UnFreezeGame.
        /// </summary>
        private PlayerBase.State _playerBaseState;
        private float _tempTimeScale;

        /// <summary>
        /// Starts at 1 while _tempTimeScale starts at 0, so an UnFreezeGame with no earlier
        /// FreezeGame sets Time.timeScale to 0 but the player's TimeScale to 1.
        /// </summary>
        private float _tempPlayerTimeScale = 1;

        public GlyphSpriteBase ButtonCross;
        public GlyphSpriteBase ButtonCircle;
        public GlyphSpriteBase ButtonSquare;
        public GlyphSpriteBase ButtonTriangle;

        public GlyphSpriteBase ButtonL1;
        public GlyphSpriteBase ButtonL2;
        public GlyphSpriteBase ButtonR1;
        public GlyphSpriteBase ButtonR2;

        public GlyphSpriteBase AxisLeft;
        public GlyphSpriteBase AxisRight;

        /// <summary>
        /// Written by Update from the controller type; Custom and unlisted types leave the previous
        /// value.
        /// </summary>
        public LastController LastUsedController;


        /// <summary>
        /// Matched against the hardwareTypeGuid of the player's first joystick in GetJoystickGlyph
        /// to choose a sprite family.
        /// </summary>
        private Guid xbox360 = new Guid("d74a350e-fe8b-4e9e-bbcd-efff16d34115");
        private Guid xboxOne = new Guid("19002688-7406-4f4a-8340-8d25335406c8");
        private Guid ps4 = new Guid("cd9718bf-a87a-44bc-8716-60a0def28a9f");

        private void Awake()
        {
            // Subscriptions happen before the singleton check, so a duplicate instance is still
            // subscribed.
            ReInput.ControllerConnectedEvent += OnControllerConnected;
            ReInput.ControllerDisconnectedEvent += OnControllerDisconnected;
            ReInput.ControllerPreDisconnectEvent += OnControllerPreDisconnect;

            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                enabled = false;
            }
        }

        private void ControllerChanged(Controller controller)
        {
        }

        /// <summary>
        /// Does nothing when GlobalEnemyManager has no instance, so no state is saved in that case.
        /// </summary>
        public void FreezeGame()
        {
            if (GlobalEnemyManager.Instance == null) return;

            // Values are saved before zeroing; a second FreezeGame before UnFreezeGame would save
            // the zeroed values instead.
            _tempTimeScale = Time.timeScale;
            _tempPlayerTimeScale = GlobalEnemyManager.Instance.PlayerBase.TimeScale;

            _playerBaseState = GlobalEnemyManager.Instance.PlayerBase.PlayerState;
            GlobalEnemyManager.Instance.PlayerBase.PlayerState = PlayerBase.State.Freeze;

            // Zero Time.timeScale halts Unity's scaled time, and the player's TimeScale is zeroed
            // separately.
            Time.timeScale = 0;
            GlobalEnemyManager.Instance.PlayerBase.TimeScale = 0;
        }

        /// <summary>
        /// Restores whatever the latest FreezeGame stored, with the same early return when
        /// GlobalEnemyManager is missing.
        /// </summary>
        public void UnFreezeGame()
        {
            if (GlobalEnemyManager.Instance == null) return;


            GlobalEnemyManager.Instance.PlayerBase.PlayerState = _playerBaseState;

            Time.timeScale = _tempTimeScale;
            GlobalEnemyManager.Instance.PlayerBase.TimeScale = _tempPlayerTimeScale;
        }

        private void Start()
        {
            // Player 0 is cached here and used every frame by Update, so Update depends on Start
            // having run.
            player = ReInput.players.GetPlayer(0);
            // Rewired calls PlayerControllerChanged when player 0's last active controller
            // changes, alongside the per-frame call from Update.
            player.controllers.AddLastActiveControllerChangedDelegate(PlayerControllerChanged);
        }

        void PlayerControllerChanged(Rewired.Player player1, Controller controller)
        {
            // Uses the player passed by Rewired rather than the cached field.
            GlobalEventsBase.Instance.EventOnControllerInputChanged(controller, player1);
        }


        void CheckForAnyController()
        {
            // Counts every joystick Rewired knows, not only player 0's, so the alert appears only
            // when none are connected.
            if (ReInput.controllers.joystickCount < 1)
            {
                ShowDisconnectedControlerAlert();
            }
        }

        void OnControllerPreDisconnect(ControllerStatusChangedEventArgs args)
        {
        }

        void OnControllerDisconnected(ControllerStatusChangedEventArgs args)
        {
        }

        void OnControllerConnected(ControllerStatusChangedEventArgs args)
        {
        }

        private void OnDisable()
        {
            ReInput.ControllerConnectedEvent -= OnControllerConnected;
            ReInput.ControllerDisconnectedEvent -= OnControllerDisconnected;
            ReInput.ControllerPreDisconnectEvent -= OnControllerPreDisconnect;
        }

        public void Loading()
        {
        }

        public void Saving()
        {
        }

        private void ShowDisconnectedControlerAlert()
        {
            // A new alert is instantiated on each call, and the field keeps only the latest one.
            _controllerDisconnectAlert = Instantiate(ControllerDisconnectAlertPrefab);
            FreezeGame();
        }

        private void HideDiconnectControllerAlert()
        {
            // Destroys the alert and resumes the game only after IsControllerConnected is true.
            if (IsControllerConnected)
            {
                Destroy(_controllerDisconnectAlert);
                UnFreezeGame();
            }
        }


        /// <summary>
        /// Ignores the controller and always returns the SpriteXbox360 variant of the selected
        /// glyph; an unlisted type throws ArgumentOutOfRangeException.
        /// </summary>
        public Sprite GetJoystickGlyphWindows(GlyphSpriteBase.GlyphType type)
        {
            Sprite sprite = null;


            GlyphSpriteBase glyph;
            switch (type)
            {
                case GlyphSpriteBase.GlyphType.AxisLeft:
                    glyph = AxisLeft;
                    break;
                case GlyphSpriteBase.GlyphType.AxisRight:
                    glyph = AxisRight;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonCross:
                    glyph = ButtonCross;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonCircle:
                    glyph = ButtonCircle;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonSquare:
                    glyph = ButtonSquare;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonTriangle:
                    glyph = ButtonTriangle;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonL1:
                    glyph = ButtonL1;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonL2:
                    glyph = ButtonL2;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonR1:
                    glyph = ButtonR1;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonR2:
                    glyph = ButtonR2;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }


            // If the selected GlyphSpriteBase field was left unassigned, this dereference fails.
            sprite = glyph.SpriteXbox360;

            return sprite;
        }

        /// <summary>
        /// Same mapping and result as GetJoystickGlyphWindows: the SpriteXbox360 variant of the
        /// glyph for the given type.
        /// </summary>
        public Sprite GetJoystickGlyphWinController(GlyphSpriteBase.GlyphType type)
        {
            Sprite sprite = null;


            GlyphSpriteBase glyph;
            switch (type)
            {
                case GlyphSpriteBase.GlyphType.AxisLeft:
                    glyph = AxisLeft;
                    break;
                case GlyphSpriteBase.GlyphType.AxisRight:
                    glyph = AxisRight;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonCross:
                    glyph = ButtonCross;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonCircle:
                    glyph = ButtonCircle;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonSquare:
                    glyph = ButtonSquare;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonTriangle:
                    glyph = ButtonTriangle;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonL1:
                    glyph = ButtonL1;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonL2:
                    glyph = ButtonL2;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonR1:
                    glyph = ButtonR1;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonR2:
                    glyph = ButtonR2;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }


            sprite = glyph.SpriteXbox360;

            return sprite;
        }

        /// <summary>
        /// Picks the glyph by type first, so an unlisted type throws before the controller is
        /// examined.
        /// </summary>
        public Sprite GetJoystickGlyph(Controller controller, Rewired.Player player, GlyphSpriteBase.GlyphType type)
        {
            Sprite sprite = null;


            GlyphSpriteBase glyph;
            switch (type)
            {
                case GlyphSpriteBase.GlyphType.AxisLeft:
                    glyph = AxisLeft;
                    break;
                case GlyphSpriteBase.GlyphType.AxisRight:
                    glyph = AxisRight;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonCross:
                    glyph = ButtonCross;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonCircle:
                    glyph = ButtonCircle;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonSquare:
                    glyph = ButtonSquare;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonTriangle:
                    glyph = ButtonTriangle;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonL1:
                    glyph = ButtonL1;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonL2:
                    glyph = ButtonL2;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonR1:
                    glyph = ButtonR1;
                    break;
                case GlyphSpriteBase.GlyphType.ButtonR2:
                    glyph = ButtonR2;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }


            switch (controller.type)
            {
                // Mouse and Keyboard both resolve to the KeyBoard sprite.
                case ControllerType.Mouse:
                    sprite = glyph.KeyBoard;
                    break;
                case ControllerType.Joystick:

                    // The sprite family comes from the player's first joystick, not from the
                    // controller argument, so it can differ from the controller that triggered the
                    // call.
                    Rewired.Player playerJoy = player;
                    // With no joysticks assigned to the player, sprite stays null and null is
                    // returned.
                    if (playerJoy.controllers.joystickCount > 0)
                    {
                        if (playerJoy.controllers.Joysticks[0].hardwareTypeGuid == xbox360)
                        {
                            sprite = glyph.SpriteXbox360;
                        }
                        else if (playerJoy.controllers.Joysticks[0].hardwareTypeGuid == xboxOne)
                        {
                            // This branch also returns the SpriteXbox360 field; SpriteXboxOne is
                            // not read here.
                            sprite = glyph.SpriteXbox360;
                        }
                        else if (playerJoy.controllers.Joysticks[0].hardwareTypeGuid == ps4)
                        {
                            sprite = glyph.SpritePS4;
                        }
                        else
                        {
                            // Any hardware GUID not listed above falls back to the SpriteXbox360
                            // sprite.
                            sprite = glyph.SpriteXbox360;
                        }
                    }

                    break;
                case ControllerType.Keyboard:
                    sprite = glyph.KeyBoard;
                    break;
                default:
                    // Custom and other controller types return null.
                    break;
            }


            // Example: type ButtonCircle with a Joystick controller whose player's first joystick
            // matches ps4 returns ButtonCircle.SpritePS4.
            return sprite;
        }

        private void Update()
        {
            // Polled every frame, so the event below fires each frame whenever Rewired reports a
            // last active controller, not only when it changes.
            Controller controller = player.controllers.GetLastActiveController();
            if (controller != null)
            {
                switch (controller.type)
                {
                    case ControllerType.Keyboard:
                        LastUsedController = LastController.MouseKeyBoard;
                        break;
                    case ControllerType.Joystick:
                        LastUsedController = LastController.Controller;
                        break;
                    case ControllerType.Mouse:
                        LastUsedController = LastController.MouseKeyBoard;
                        break;
                    // Custom controllers leave LastUsedController at its previous value, but the
                    // event below is still raised.
                    case ControllerType.Custom:
                        break;
                    default:
                        break;
                }

                // Sent for Custom controllers too, even though LastUsedController was not updated
                // for them.
                GlobalEventsBase.Instance.EventOnControllerInputChanged(controller, player);
            }
        }

        /// <summary>
        /// Two-way summary used by LastUsedController: keyboard and mouse share one value, and
        /// joysticks use the other.
        /// </summary>
        public enum LastController
        {
            MouseKeyBoard,
            Controller
        }


        /// <summary>
        /// Serializable so each glyph's four sprite variants can be assigned per field in the Unity
        /// inspector.
        /// </summary>
        [Serializable]
        public class GlyphSpriteBase
        {
            public Sprite SpriteXbox360;
            public Sprite SpriteXboxOne;
            public Sprite SpritePS4;
            /// <summary>
            /// Returned for both Keyboard and Mouse controllers in GetJoystickGlyph.
            /// </summary>
            public Sprite KeyBoard;

            /// <summary>
            /// Each value selects one GlyphSpriteBase field in the lookup switches; a value added
            /// here without a matching case there throws ArgumentOutOfRangeException.
            /// </summary>
            public enum GlyphType
            {
                ButtonCross,
                ButtonCircle,
                ButtonSquare,
                ButtonTriangle,

                ButtonL1,
                ButtonL2,
                ButtonR1,
                ButtonR2,
                AxisLeft,
                AxisRight,
            }
        }
    }
}
