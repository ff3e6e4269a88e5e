/*
 * Gives the full score only while the enemy can see the player and lies within maxAngle degrees of
 * the player's forward direction, measured from the player toward the enemy.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;

namespace DORSARA
{
    public class AngleToPlayer : ContextualScorerBase
    {
        [FriendlyName("Max Angle", "Maximum Angle")]
        [ApexSerialization()]
        public float maxAngle = 10f;

        public override float Score(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;

            if (myContext.Enemy.canSeePlayer == false)
            {
                return 0f;
            }

            Vector3 direction = myContext.Enemy.Position - myContext.PlayerAI.Position;
            // Vector3.Angle ranges from 0 to 180, so with maxAngle 10 an enemy 5 degrees off the
            // player's aim scores.
            float angle = Vector3.Angle(direction, myContext.PlayerAI.Forward);

            if(angle < maxAngle)
            {
                return score;
            }

            return 0f;
        }
    }
}
