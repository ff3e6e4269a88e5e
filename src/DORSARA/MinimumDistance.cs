/*
 * Apex option scorer that returns the straight-line distance from the enemy to the candidate, so
 * farther positions score higher.
 */
using Apex.AI.Components;
using Apex.AI;
using UnityEngine;
using Apex.Serialization;

namespace DORSARA
{
    /// <summary>
    /// Score a position by its distance from the enemy
    /// </summary>
    public class MinimumDistance : OptionScorerBase<Vector3>
    {
        [ApexSerialization]
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        public float score;

        [ApexSerialization]
        [FriendlyName("Distance", "How much this scorer can score at maximum")]
        public float distance = 0f;
        
        public override float Score(IAIContext context, Vector3 option)
        {
            BasicContext aiContext = (BasicContext)context;
            // For example, an enemy at the origin and an option at (3, 0, 4) scores 5. No upper
            // bound is applied.
            return (aiContext.Enemy.Position - option).magnitude;
        }
    }
}
