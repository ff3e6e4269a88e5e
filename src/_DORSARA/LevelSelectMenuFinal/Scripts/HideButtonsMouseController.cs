/*
 * Every frame, sets the image to transparent red while mouse and keyboard were the last input, and
 * to opaque red for any other controller.
 */
using DORSARA;
using UnityEngine;
using UnityEngine.UI;

namespace _DORSARA.LevelSelectMenuFinal.Scripts
{
    public class HideButtonsMouseController : MonoBehaviour
    {
        public Image _image;
        Color hideen = new Color(1, 0, 0, 0);
        Color Shoed = new Color(1, 0, 0, 1);
        private void Reset()
        {
            _image = GetComponent<Image>();
        }

        private void Update()
        {
            if (GlobalGameEventsBase.Instance.LastUsedController == GlobalGameEventsBase.LastController.MouseKeyBoard)
                _image.color = hideen;
            else
                _image.color = Shoed;
        }
    }
}
