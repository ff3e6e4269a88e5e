/*
 * Apex option scorer that rates a candidate position by its closeness to the enemy itself, losing
 * one point per unit of distance.
 */
using Apex.AI.Components;
using Apex.AI;
using UnityEngine;
using Apex.Serialization;

namespace DORSARA
{
    public class KeepDistanceToAlly : OptionScorerBase<Vector3>
    {
        /// <summary>
        /// Score that this <c>Considera</c> can give at max
        /// </summary>
        [ApexSerialization]
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        public float score;

        public override float Score(IAIContext context, Vector3 option)
        {
            BasicContext aiContext = (BasicContext)context;
            float distance = (aiContext.Enemy.Position - option).magnitude;
            // For example, score 10 and a position 4 units away gives 6. At 10 or more units the
            // result is clamped to 0.
            return Mathf.Max(0f, score - distance);
        }
    }
}
