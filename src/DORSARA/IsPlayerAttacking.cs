/*
 * Apex scorer that yields its score while the player's AI reports shooting, and 0 otherwise.
 */
using Apex.AI.Components;
using Apex.AI;
using UnityEngine;

namespace DORSARA
{
    public class IsPlayerAttacking : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            BasicContext aiContext = (BasicContext)context;
            return aiContext.PlayerAI.IsShooting ? score : 0f;
        }
    }
}
