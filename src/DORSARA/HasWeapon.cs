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
            // An enemy flagged with HasBulletWast scores zero before its weapon is looked at.
            if (c.HasBulletWast)
                return 0;
            
            // Only the weapon item type scores. Any other item type held by the enemy gives zero.
            if (c.Weapon.WeaponItemData.WeaponType == ItemData.WeaponType.weapon)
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
