/*
 * Scores a candidate position by whether a straight line from the enemy to it is clear of
 * obstacle-layer and enemy-layer colliders; not inverts this so that blocked positions score
 * instead.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;


namespace DORSARA
{
    public sealed class CanSeePosition : OptionScorerBase<Vector3>
    {
        [FriendlyName("Not", "Set to true to reverse the logic of the scorer")]
        [ApexSerialization()]
        public bool not;
        [ApexSerialization()]
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        public float score;

        public override float Score(IAIContext context, Vector3 pos)
        {
            BasicContext myContext = (BasicContext)context;
            BasicContextProvider enemy = myContext.Enemy;

            // Both ends sit at world height 1.5 whatever the ground height, so only colliders
            // crossing that line between them block it.
            if (Physics.Linecast(new Vector3(enemy.Position.x, 1.5f, enemy.Position.z),
                new Vector3(pos.x, 1.5f, pos.z),
                SingletonMonoBehaviour<LayersHelper>.instance.obstacleLayer
                | SingletonMonoBehaviour<LayersHelper>.instance.enemyLayer))
            {
                return not ? score : 0f;
            }

            return not ? 0f : score;
        }
    }
}
