/*
 * Scores a candidate position as score minus its straight-line distance to the player, never below
 * 0: with score 20, a point 5 m away gets 15 and one 25 m away gets 0.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;

namespace DORSARA
{   
    public class DistanceToPlayer : OptionScorerBase<Vector3>
    {
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        [ApexSerialization()]
        public float score;


        [FriendlyName("Minimum Distance", "If player is behoynd this distance score 0")]
        [ApexSerialization()]
        public float minDistance = 1.0f;



        public override float Score(IAIContext context, Vector3 option)
        {
            BasicContext myContext = (BasicContext)context;
            // Distance to player
            float distance = (myContext.PlayerAI.Position - option).magnitude;
            return Mathf.Max(0, score - distance);
        }
    }
}
