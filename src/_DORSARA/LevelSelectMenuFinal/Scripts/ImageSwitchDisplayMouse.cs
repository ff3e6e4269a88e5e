/*
 * Every frame, shows the mouse prompt group or the controller prompt group, never both, based on
 * which input was used last.
 */
using DORSARA;
using UnityEngine;

namespace _DORSARA.LevelSelectMenuFinal.Scripts
{
    public class ImageSwitchDisplayMouse : MonoBehaviour
    {
        public CanvasGroup _mouse;
        public CanvasGroup _controller;

        private void Update()
        {
            if (GlobalGameEventsBase.Instance.LastUsedController == GlobalGameEventsBase.LastController.MouseKeyBoard)
            {
                _mouse.alpha = 1;
                _controller.alpha = 0;
            }
            else
            {
                _mouse.alpha = 0;
                _controller.alpha = 1;
            }
        }
    }
}
