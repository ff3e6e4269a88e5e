using Apex.AI.Components;
using Apex.AI;
using UnityEngine;
using Apex.Serialization;

namespace DORSARA
{
    /// <summary>
    /// Score based on position being proximity to player
    /// </summary>
    public sealed class ProximityToLastPlayerPos : OptionScorerBase<Vector3>
    {
        /// <summary>
        /// Score that this <c>Considera</c> can give at max
        /// </summary>
        /// <note>
        /// Should be in range of 1-> (:
        /// </note>
        [FriendlyName("Score", "How much this scorer can score at maximum")]
        [ApexSerialization]
        public float score;

        public override float Score(IAIContext context, Vector3 position)
        {
            BasicContext aiContext = (BasicContext)context;
            BasicContextProvider enemy = aiContext.Enemy;
            
            // Measured to the last observed player position, not the live one.
            var distance = (position - enemy.LastPlayerObservation).magnitude;
            // Drops linearly to zero at a distance equal to score. For example, score 8 gives 5 at
            // distance 3.
            return Mathf.Max(0f, score - distance);
        }
    }
}
