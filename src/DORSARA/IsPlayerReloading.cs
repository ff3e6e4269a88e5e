using Apex.AI.Components;
using Apex.AI;
using UnityEngine;

namespace DORSARA
{
    /// <summary>
    /// Test if the player is reloading
    /// </summary>
    public class IsPlayerReloading : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            BasicContext aiContext = (BasicContext)context;
            // The result is the full score while the player reloads and zero otherwise.
            return aiContext.PlayerAI.IsReloading ? score : 0f;
        }
    }
}
