/*
 * Forwards presses to a serialized Button as a submit event and fades its CanvasGroup in or out
 * over one second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace _DORSARA.LevelSelectMenuFinal.Scripts
{
    public class ButtonInteractBase : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private CanvasGroup _canvasGroup;

        public virtual void Pressed()
        {
            // Sending submitHandler goes through the event system, so the button's click listeners
            // run.
            ExecuteEvents.Execute(_button.gameObject, new BaseEventData(EventSystem.current), 
            ExecuteEvents.submitHandler);
        }

        public void FadeOut()
        {
            _canvasGroup.DOFade(0, 1);
        }

        public void FadeIn()
        {
            _canvasGroup.DOFade(1, 1);
        }
    }
}
