/*
 * Keeps a UI Image showing the glyph sprite for its Type, taken from
 * GlobalGameEventsBase.Instance. Start sets the first sprite: the PC override if UseOverrideSprite
 * is on, otherwise the Windows joystick glyph. While enabled, the component listens to the
 * controller-input-changed event and Rewired's controller-connected event. OnDisable removes both
 * handlers, so the pairs of += and -= must stay matched.
 */
using UnityEngine;
using Rewired;
using UnityEngine.UI;


namespace DORSARA
{
    public class ChangeControllerGlyphBase : MonoBehaviour
    {
        public Image BaseImage;

        public Sprite PCOverRideSprite;

        public bool UseOverrideSprite;

        public GlobalGameEventsBase.GlyphSpriteBase.GlyphType Type;

        /// <summary>
        /// Reset runs in the editor when the component is added or reset, and fills BaseImage from
        /// the same GameObject.
        /// </summary>
        void Reset()
        {
            BaseImage = GetComponent<Image>();
        }
        void Start()
        {
            if (UseOverrideSprite)
            {
                BaseImage.sprite = PCOverRideSprite;
            }
            // Without the override, Start shows the Windows joystick glyph.
            else
                BaseImage.sprite = GlobalGameEventsBase.Instance.GetJoystickGlyphWindows(Type);
        }

        // subscribe on enable
        void OnEnable()
        {
            GlobalEventsBase.Instance.OnControllerInputChanged += OnControllerChanged;
            ReInput.ControllerConnectedEvent += OnControllerConnected;
        }

        /// <summary>
        /// A newly connected joystick swaps in the Windows controller glyph. Other controller types
        /// leave the sprite unchanged.
        /// </summary>
        void OnControllerConnected(ControllerStatusChangedEventArgs args)
        {
            if (args.controllerType == ControllerType.Joystick)
            {
                BaseImage.sprite = GlobalGameEventsBase.Instance.GetJoystickGlyphWinController(Type);
            }
        }

        void OnControllerChanged(Controller controller, Player player)
        {
            // The override applies only with UseOverrideSprite on and LastUsedController
            // MouseKeyBoard. In this branch, a joystick change leaves the sprite as it is.
            if (UseOverrideSprite && GlobalGameEventsBase.Instance.LastUsedController == GlobalGameEventsBase.LastController.MouseKeyBoard)
            {
                if (controller.type == ControllerType.Keyboard || controller.type == ControllerType.Mouse)
                {
                    BaseImage.sprite = PCOverRideSprite;
                }
            }
            else
            {
                // Reached when the override is off or the last used controller is not mouse and
                // keyboard, including when a keyboard or mouse change arrives.
                BaseImage.sprite = GlobalGameEventsBase.Instance.GetJoystickGlyph(controller, player, Type);
            }
        }

        // unsubscribe on disable
        void OnDisable()
        {
            GlobalEventsBase.Instance.OnControllerInputChanged -= OnControllerChanged;
            ReInput.ControllerConnectedEvent -= OnControllerConnected;
        }


    }
}
