/*
 * Apex option scorer that scores only positions on the enemy's side of the player that are at
 * least desiredRange from the player, scaled by the enemy's bravery.
 */
using Apex.AI.Components;
using Apex.AI;
using UnityEngine;
using Apex.Serialization;

namespace DORSARA
{
    /// <summary>
    /// Score a position that lies beyond the desired range from the player
    /// </summary>
    public sealed class OverRangeToPlayer : OptionScorerBase<Vector3>
    {
        [ApexSerialization]
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        public float score;
        [ApexSerialization]
        public float desiredRange = 14f;
        
        public override float Score(IAIContext context, Vector3 position)
        {
            BasicContext aiContext = (BasicContext)context;
            BasicContextProvider enemy = aiContext.Enemy;
            var player = aiContext.PlayerAI;

            // Comparing squared lengths avoids a square root; the default of 14 gives 196.
            float desiredRangeSqr = desiredRange * desiredRange;

            Vector3 toPlayer = (player.Position - enemy.Position).OnlyXZ();
            Vector3 toPosition = (player.Position - position).OnlyXZ();

            // For example, with the enemy at the origin and the player at (0,0,10), position
            // (0,0,30) gives toPosition (0,0,-20) and a negative dot, so it scores 0. Position
            // (0,0,-20) gives (0,0,30), length squared 900, so it scores.
            if (Vector3.Dot(toPlayer, toPosition) < 0f || toPosition.sqrMagnitude < desiredRangeSqr)
                return 0;
            
            // BraveScore is scaled by 0.1, so score 10 with BraveScore 5 yields 5.
            return score * (aiContext.Enemy.BraveScore * 0.1f);
        }
    }
}
