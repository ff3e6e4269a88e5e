/*
 * Adds one to the count on every frame while DoUpdate is true. ShootsFired returns the total.
 */
using UnityEngine;


namespace DORSARA
{
    public class PlayerDataTypeShootsFired : PlayerDataTypeBase
    {
        int _shootsFired = 0;

        private void Update()
        {if (DoUpdate == false)
            {
                return;
            }
            _shootsFired += 1;
        }

        


        public int ShootsFired
        {
            get { return _shootsFired; }
            
        }
    }

    
}
