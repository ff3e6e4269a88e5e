/*
 * Apex scorer that returns its score when the enemy's weapon type is a defined WeaponItemData.Type
 * value.
 */
using Apex.AI.Components;
using Apex.AI;
using UnityEngine;

namespace DORSARA
{
    public class HasWeapon : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            BasicContext aiContext = (BasicContext)context;
            BasicContextProvider c = aiContext.Enemy;
            // Returns 0 before Weapon is read, so the weapon is only accessed when HasBulletWast
            // is false.
            if (c.HasBulletWast)
                return 0;
            
            // Only a held weapon type scores. Any other value gives zero.
            if (System.Enum.IsDefined(typeof(WeaponItemData.Type), c.Weapon.WeaponItemData.WeaponType))
            {
                return score;
            }
            else
            {
                return 0;
            }
        }
    }
}
