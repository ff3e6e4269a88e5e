/*
 * Turns a pointer click on this UI object into one of three inspector-wired UnityEvents, chosen by
 * which mouse button was used; any other button raises nothing.
 */
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace _DORSARA.WeaponSelectScreenFinal.Scripts
{
    public class MouserPointClickerInputBase : UnityEngine.MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent onLeft;
        public UnityEvent onRight;
        public UnityEvent onMiddle;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                onLeft.Invoke();
            }
            else if (eventData.button == PointerEventData.InputButton.Right)
            {
                onRight.Invoke();
            }
            else if (eventData.button == PointerEventData.InputButton.Middle)
            {
                onMiddle.Invoke();
            }
        }
    }
}
