using Apex.AI.Components;
using Apex.AI;
using UnityEngine;
using Apex.Serialization;

namespace DORSARA
{
    /// <summary>
    /// Score based on position being proximity to point of interests
    /// </summary>
    public sealed class ProximityToPointOfInterest : OptionScorerBase<Vector3>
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

            var POIs = enemy.PointOfInterest;
            var count = POIs.Length;
            // With no points of interest the score is zero.
            if (count == 0)
                return 0f;
            
            var closest = Vector3.zero;
            var dist = float.MaxValue;
            
            for (int i = 0; i < count; i++)
            {
                var distSq = (position - POIs[i].position).sqrMagnitude;
                if (distSq < dist)
                {
                    dist = distSq;
                    closest = POIs[i].position;
                }
            }

            // A nearest point of interest at the world origin is treated as missing and scores
            // zero.
            if (closest.sqrMagnitude == 0f)
                return 0;
            
            var distance = (position - closest).magnitude;
            // Drops linearly from score at the nearest point of interest to zero at distance
            // score. For example, score 6 gives 2 at 4 units.
            return Mathf.Max(0f, score - distance);
        }
    }
}
