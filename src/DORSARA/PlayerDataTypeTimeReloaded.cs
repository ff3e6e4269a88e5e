/*
 * Adds one to the count on every frame while DoUpdate is true. TimesReloaded returns the total.
 */
using UnityEngine;


namespace DORSARA
{
    public class PlayerDataTypeTimeReloaded : PlayerDataTypeBase 
    {
        int _timesReloaded = 0;

        private void Update()
        {if (DoUpdate == false)
            {
                return;
            }
            _timesReloaded += 1;
        }


        public int TimesReloaded
        {
            get { return _timesReloaded; }
            
        }
    }

    
}
