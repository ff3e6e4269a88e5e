using Apex.AI.Components;
using Apex.AI;
using UnityEngine;
using Apex.Serialization;

namespace DORSARA
{
    /// <summary>
    /// Score based on position being proximity to ally X
    /// </summary>
    public sealed class ProximityToNearestAlly : OptionScorerBase<Vector3>
    {
        /// <summary>
        /// The range to the nearest ally that scores highest
        /// </summary>
        [ApexSerialization]
        [FriendlyName("Desired Range", "The desired range to score highest at, i.e. at entities at this range from the option position results in the highest scores.")]
        public float desiredRange = 4f;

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
            var enemies = aiContext.AiManager.AIEnemies;
            
            var count = enemies.Count;
            // An empty list gives zero. A list holding only this enemy also gives zero, through
            // the zero-vector check below.
            if (count == 0)
                return 0f;
            
            var closest = Vector3.zero;
            // Holds a squared distance despite its name, compared against distSq.
            var dist = float.MaxValue;
            
            for (int i = 0; i < count; i++)
            {
                var otherEnemy = enemies[i];
                // Skips this enemy itself, so it never counts as its own nearest ally.
                if (otherEnemy == enemy)
                    continue;
                
                var distSq = (position - otherEnemy.Position).sqrMagnitude;
                if (distSq < dist)
                {
                    dist = distSq;
                    closest = otherEnemy.Position;
                }
            }

            // A zero vector means no other enemy was found. An ally standing exactly at the world
            // origin is also treated as none.
            if (closest.sqrMagnitude == 0f)
                return 0;
            
            var distance = (position - closest).magnitude;
            // Peaks at desiredRange and drops one point per unit of error. For example, score 5
            // with range 4 gives 5 at 4 units, 3 at 2 or 6 units, and 0 beyond 9.
            return Mathf.Max(0f, score - Mathf.Abs(desiredRange - distance));
        }
    }
}
