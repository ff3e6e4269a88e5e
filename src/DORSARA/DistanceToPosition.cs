/*
 * Favours candidate positions near the enemy: score minus the enemy-to-position distance, clamped
 * at 0, so with score 10 a point 4 m away gets 6.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;
using Apex.AI.Components;


namespace DORSARA
{   
    public class DistanceToPosition : OptionScorerBase<Vector3>
    {
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        [ApexSerialization()]
        public float score;
            
        public override float Score(IAIContext context, Vector3 option)
        {
            BasicContext myContext = (BasicContext)context;  
            BasicContextProvider enemy = myContext.Enemy;

            float distance = (enemy.Position - option).magnitude;

            return Mathf.Max(0, score - distance);
        }
    }
}
