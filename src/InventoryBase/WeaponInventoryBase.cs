/*
 * Tracks the player's spendable points and the locked state of each weapon slot, and mirrors both
 * into the global statistics singleton. Start copies the points and the per-slot lock flags from
 * the singleton into this component. BuyWeapon writes each change back, so the singleton keeps the
 * values after this component is gone, while this component answers lookups by slot index.
 */
using System;
using INab.WeaponSystem;
using DORSARA;
using UnityEngine;

namespace InventoryBase
{
    public class WeaponInventoryBase : MonoBehaviour
    {
        public int Points = 0;

        /// <summary>
        /// Fixed at 20 slots, and Start reads the global lock array with the same indices, so that
        /// array needs at least as many entries.
        /// </summary>
        public WeaponInventoryObject[] WeaponObject = new WeaponInventoryObject[20];

        private void Awake()
        {
            
        }

        private void Start()
        {
            Points = GlobalGameStatistics.Instance.PlayerGamePoints;
            
            for (var i = 0; i < WeaponObject.Length; i++)
            {
                WeaponInventoryObject weapon = WeaponObject[i];
                weapon.IsLocked = GlobalGameStatistics.Instance.WeaponObjectIsLocked[i];
            }
        }

        /// <summary>
        /// Uses the same comparison as BuyWeapon, so true here means a purchase at that moment
        /// would succeed.
        /// </summary>
        public bool CanAffordWeapon(int index)
        {
            return Points >= WeaponObject[index].UnlockCost;
        }

        public bool BuyWeapon(int index)
        {
            // A cost equal to the current points is affordable; for example, 50 points and a cost
            // of 50 leave 0.
            if(Points >= WeaponObject[index].UnlockCost)
            {
                //Unlock the weapon
                WeaponObject[index].IsLocked = false;
                GlobalGameStatistics.Instance.WeaponObjectIsLocked[index] = false;
                //Decrease available weapon points
                 Points -= WeaponObject[index].UnlockCost;

                 // Writes the reduced total back so it persists in the global statistics.
                 GlobalGameStatistics.Instance.PlayerGamePoints = Points;
                
                //Return true to confirm purchase
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsWeaponLocked(int index)
        {
            return WeaponObject[index].IsLocked;
        }
        
        [Serializable]
        public class WeaponInventoryObject
        {
            //Is object locked
            public bool IsLocked;

            public int UnlockCost;
            
            //Name of the object
            public string Name;
            
            //Upgrades
            public WeaponUpgrades[] WeaponUpgrades;
        }
        
        [Serializable]
        public class WeaponUpgrades
        {
            //Is object locked
            public bool IsLocked;
            public int UnlockCost;
            public string Name;

        }
    }
}
