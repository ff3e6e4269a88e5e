/*
 * Lets one pane trigger break its part of a WindowShatterSystemBase. The alignment picks which
 * destroy call is forwarded. The trigger handler fires it when a Player-tagged collider enters, or
 * when a HitBox-tagged collider with a non-kinematic rigidbody enters.
 */
using UnityEngine;

namespace _DORSARA.PropDetail.Scripts
{
    public class WindowShatterSingleBase : MonoBehaviour
    {
        public enum Alignenment
        {
            Middle,
            Left,
            Right
        }
        
        public WindowShatterSystemBase WindowShatterSystem;
        public Alignenment _Alignenment;

        public void Destroy()
        {
            switch (_Alignenment)
            {
                case Alignenment.Left:
                    WindowShatterSystem.DestroyLeft();
                    break;
                case Alignenment.Right:
                    WindowShatterSystem.DestroyRight();
                    break;
                case Alignenment.Middle:
                    WindowShatterSystem.DestroyMiddle();
                    break;
            }
        }

        private void OnTriggerEnter(Collider collider)
        {
            // Fetched before the tag checks, but only the HitBox branch uses it.
            Rigidbody rb = collider.GetComponent<Rigidbody>();
            
            if (collider.CompareTag("Player"))
            {
                Destroy();
            }
            else if (collider.CompareTag("HitBox"))
            {
                // A HitBox with no rigidbody, or with a kinematic one, leaves the window intact.
                if (rb == null)
                    return;
                
                if (!rb.isKinematic)
                {
                    Destroy();
                }              
            }
        }
    }
}
