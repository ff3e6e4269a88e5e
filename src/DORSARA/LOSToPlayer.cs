/*
 * Apex option scorer that rewards or, with Not, penalises line of sight from a candidate position
 * to the player, scaled by the enemy's aggressiveness.
 */
using Apex.AI.Components;
using Apex.AI;
using UnityEngine;
using Apex.Serialization;

namespace DORSARA
{
    public sealed class LOSToPlayer : OptionScorerBase<Vector3>
    {
        [FriendlyName("Not", "Set to true to reverse the logic of the scorer")]
        [ApexSerialization]
        public bool not = false;

        [ApexSerialization]
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        public float score;
        public override float Score(IAIContext context, Vector3 pos)
        {
            BasicContext aiContext = (BasicContext)context;
            var player = aiContext.PlayerAI;

            // Both endpoints pass through OnlyXZHeight first. Any collider on the obstacle or
            // enemy layer between them counts as a hit, meaning no sight.
            if (Physics.Linecast(pos.OnlyXZHeight(), player.Position.OnlyXZHeight(), LayersHelper.instance.obstacleLayer | LayersHelper.instance.enemyLayer))
                return not ? score * aiContext.Enemy.Aggressiveness : 0f;
            // For example, score 10 with aggressiveness 0.5 gives 5 for a clear line and 0 for a
            // blocked one; Not swaps the two.
            return not ? 0f : score * aiContext.Enemy.Aggressiveness;
        }
    }
}
