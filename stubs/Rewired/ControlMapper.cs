// Stand-in for Rewired's ControlMapper (the rebinding screen): Open and Close keep whether it is open, and
// Close raises onScreenClosed (the inspector event the menus hook). Nothing is drawn.
using UnityEngine;
using UnityEngine.Events;

namespace Rewired.UI.ControlMapper
{
    public class ControlMapper : MonoBehaviour
    {
        public UnityEvent onScreenClosed = new UnityEvent();
        public bool isOpen { get; private set; }

        public void Open() { isOpen = true; }

        public void Close(bool save)
        {
            if (!isOpen) return;
            isOpen = false;
            onScreenClosed.Invoke();
        }
    }
}
