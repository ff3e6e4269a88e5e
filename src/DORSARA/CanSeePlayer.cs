/*
 * Turns the enemy's canSeePlayer flag into a score: the inherited score when it is set and 0 when
 * it is not, with not swapping the two results.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;


namespace DORSARA
{   
    public class CanSeePlayer : ContextualScorerBase
    {
        [ApexSerialization()]
        [FriendlyName("Not", "Set to true to reverse the logic of the scorer")]
        public bool not;

        public override float Score(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;

            if (myContext.Enemy.canSeePlayer)
            {
                return not ? 0.0f : score;
            }

            return not ? score : 0.0f;
        }
    }
}
