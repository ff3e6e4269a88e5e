using Apex.AI.Components;
using Apex.AI;
using UnityEngine;

namespace DORSARA
{
    /// <summary>
    /// Test if the enemy is attacking while it cannot see the player
    /// </summary>
    public class IsAttackScore : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            BasicContext aiContext = (BasicContext)context;

            // Seeing the player always wins over attacking, so this only scores attacks made
            // without sight.
            if (aiContext.Enemy.canSeePlayer)
                return 0;
            return aiContext.Enemy.IsAttack ? score : 0f;
        }
    }
}
