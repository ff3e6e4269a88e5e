/*
 * Attached instances do nothing: SetParent and the trigger handler both have empty bodies.
 */
using UnityEngine;

namespace DORSARA
{  
    public class EnemyTriggerDirectorBase : MonoBehaviour
    {
        public void SetParent()
        {

        }

        void OnTriggerEnter(Collider other)
        {

        }
    }
    
}
