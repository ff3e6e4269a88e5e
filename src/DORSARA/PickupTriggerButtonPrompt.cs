using UnityEngine;
using UnityEngine.UI;

namespace DORSARA
{
    /// <summary>
    /// Class to indicate which weapon the player stands over on the ground
    /// 1. The Button Prompt UI has to be a child of the weapon drop on ground with a prefixed scale
    /// 
    /// </summary>
    public class PickupTriggerButtonPrompt : MonoBehaviour
    {
        public LayerMask _LayerMask;

        public CanvasGroup _CanvasGroup;

        /// <summary>
        /// Visibility follows the latest collision event with an object on _LayerMask: entering
        /// shows the prompt, and exiting hides it.
        /// </summary>
        private void OnCollisionEnter(Collision other)
        {
            if ((_LayerMask.value & (1 << other.gameObject.layer)) == 0) return;
            _CanvasGroup.alpha = 1.0f;
        }

        private void OnCollisionExit(Collision other)
        {
            if ((_LayerMask.value & (1 << other.gameObject.layer)) == 0) return;
            _CanvasGroup.alpha = 0.0f;
        }
    }
}
