// Stand-in for Rewired's ControlMapper (the rebinding screen): Open and Close keep isOpen; nothing is drawn.
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
    public class ControlMapper : MonoBehaviour
    {
        public bool isOpen { get; private set; }
        public void Open() => isOpen = true;
        public void Close(bool save = true) => isOpen = false;
    }
}
