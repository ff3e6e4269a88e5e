/*
 * Apex scorer that uses fixed values instead of its configurable score.
 */
using Apex.AI.Components;
using Apex.AI;
using UnityEngine;

namespace DORSARA
{
    /// <summary>
    /// Test if the enemy is reloading
    /// </summary>
    public class IsWeaponReloading : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            BasicContext aiContext = (BasicContext)context;
            // A reloading weapon scores 0 and every other state scores -500, which strongly
            // penalises the qualifier whenever the enemy is not reloading.
            return aiContext.Enemy.EnemyWeaponState == BasicContextProvider.WeaponState.Reload ? 0f : -500f;
        }
    }
}
