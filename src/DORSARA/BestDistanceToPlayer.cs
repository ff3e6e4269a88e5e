/*
 * Rates candidate positions by how near their distance to the player is to a preferred distance
 * set by the enemy's Aggressiveness. It rejects positions past the player or closer than
 * minDistance.
 */
using UnityEngine;
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;


namespace DORSARA
{
    public sealed class BestDistanceToPlayer : OptionScorerBase<Vector3>
    {
        [ApexSerialization()]
        public float minDistance = 3f;
        [ApexSerialization()]
        public float maxDistance = 15.0f;
        [ApexSerialization()]
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        public float score = 20f;

        public override float Score(IAIContext context, Vector3 position)
        {
            BasicContext myContext = (BasicContext)context;
            PlayerAI player = myContext.PlayerAI;
            BasicContextProvider enemy = myContext.Enemy;
            float distance = (player.Position - position).magnitude;
            Vector3 toPlayer = (player.Position - enemy.Position).OnlyXZ();
            Vector3 toPosition = (player.Position - position).OnlyXZ();

            // A negative dot product on the XZ plane means the candidate lies on the far side of
            // the player from the enemy.
            if (Vector3.Dot(toPlayer, toPosition) < 0 || distance < minDistance)
            {
                return 0f;
            }

            // With the defaults, Aggressiveness 0 gives 18 and 1 gives 3; at 0.5 it gives 10.5, so
            // a point 8 m away scores 20 - 2.5 = 17.5.
            float distMapped = maxDistance + minDistance - maxDistance * enemy.Aggressiveness;

            return Mathf.Max(0, score - Mathf.Abs(distMapped - distance));
        }
    }
}
