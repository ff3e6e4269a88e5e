/*
 * Forwards a Damage call to the IDamage object assigned to damage.
 */
using UnityEngine;


namespace DORSARA
{
    public class DamageHitbox : MonoBehaviour
    {
        public IDamage damage; 

        public void Damage()
        {
            damage.Damage();
        }

    }

   
}
