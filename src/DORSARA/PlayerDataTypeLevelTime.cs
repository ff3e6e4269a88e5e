/*
 * Adds unscaled frame time while DoUpdate is true, so the timer keeps running when timeScale
 * changes. TimeToClearLevel returns the total in seconds.
 */
using UnityEngine;


namespace DORSARA
{
    public class PlayerDataTypeLevelTime : PlayerDataTypeBase
    {
        float _timeToClearLevel;

        private void Update()
        {if (DoUpdate == false)
            {
                return;
            }
            _timeToClearLevel += Time.unscaledDeltaTime;
        }

        


        public float TimeToClearLevel
        {
            get { return _timeToClearLevel; }
            
        }
    }

    
}
