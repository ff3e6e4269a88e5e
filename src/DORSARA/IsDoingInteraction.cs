using Apex.AI.Components;
using Apex.AI;
using UnityEngine;

namespace DORSARA
{
    /// <summary>
    /// Test if the enemy is doing an interaction
    /// </summary>
    public class IsDoingInteraction : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            BasicContext aiContext = (BasicContext)context;
            // The result is all or nothing, either the full score or zero.
            return aiContext.Enemy.IsDoingInteraction ? score : 0f;
        }
    }
}
