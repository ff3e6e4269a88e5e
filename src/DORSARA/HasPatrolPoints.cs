/*
 * Scores whether the enemy has any patrol points, treating a null list the same as an empty one;
 * not swaps the result so that enemies without points score instead.
 */
using UnityEngine;
using Apex.AI;
using System.Collections.Generic;
using Apex.Serialization;
using Apex.AI.Components;

namespace DORSARA
{
    public sealed class HasPatrolPoints : ContextualScorerBase
    {
        [ApexSerialization()]
        [FriendlyName("Not", "Set to true to reverse the logic of the scorer")]
        public bool not;

        public override float Score(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;
            List<Vector3> p = myContext.Enemy.patrolPoints;

            if (p != null && p.Count > 0)
            {
                return not ? 0.0f : score;
            }

            return not ? score : 0.0f;
        }
    }
}
