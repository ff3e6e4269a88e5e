// Stand-in for Rewired's ControlMapper (the rebinding screen): Open draws nothing.
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
    public class ControlMapper : MonoBehaviour
    {
        public void Open() { }
    }
}
