/*
 * Feeds the curve with the enemy-to-player distance, mapped from minDistance to maxDistance and
 * clamped to 0 to 1.
 */
using UnityEngine;
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;


namespace DORSARA.NewStuff.Scorer
{
    public class DistanceToTargetCurve : UtilityCurveEditorBaseScorer
    {
        [FriendlyName("Minimum Distance", "Set to true to reverse the logic of the scorer")]
        [ApexSerialization()]
        public float minDistance;
        [FriendlyName("Maximum Distance", "Set to true to reverse the logic of the scorer")]
        [ApexSerialization()]
        public float maxDistance;


        public override float Score(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;
            Vector3 direction = myContext.Enemy.Position - myContext.PlayerAI.Position;
            // Squared values avoid a square root but make the map linear in squared distance: with
            // 2 and 10, a distance of 6 m gives 32/96, about 0.33, not 0.5.
            float sqrDistance = direction.sqrMagnitude;
            float normalized = Mathf.Lerp(0, 1, Mathf.InverseLerp(minDistance * minDistance, maxDistance * maxDistance, sqrDistance));
            return GetCurveScore(normalized) * score;
        }
    }
}
