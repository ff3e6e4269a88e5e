/*
 * Adds one to the count on every frame while DoUpdate is true, and exposes the total through
 * EnemiesKilledInAir.
 */
using UnityEngine;


namespace DORSARA
{
    public class PlayerDataTypeEnemiesKilledInAir : PlayerDataTypeBase
    {
        int _enemiesKilledInAir = 0;

        private void Update()
        {if (DoUpdate == false)
            {
                return;
            }
            _enemiesKilledInAir += 1;
        }

        


        public int EnemiesKilledInAir
        {
            get { return _enemiesKilledInAir; }
            
        }
    }

    
}
