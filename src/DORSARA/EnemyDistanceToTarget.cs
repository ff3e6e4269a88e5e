/*
 * Scores a candidate position by how close its distance to the target comes to minDistance, with
 * options nearer than minDistance scoring 0.
 */
using UnityEngine;
using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
    /// <summary>
    /// Gets the score based on the distance to another entity.
    /// </summary>
    public class EnemyDistanceToTarget : OptionScorerBase<Vector3>
    {
        [ApexSerialization] public float minDistance = 3.0f;

        [ApexSerialization] public float maxDistance = 15.0f;


        [FriendlyNameAttribute("Score", "How much this scorer can score at maximum")]
        [ApexSerializationAttribute]
        public float score = 20f;

        public override float Score(IAIContext context, Vector3 option)
        {
            var aiContext = (UnitBaseContext) context;

            var attacker = (ICanAttack) aiContext.unit;

            var distance = (attacker.targetTransform.position - option).magnitude;
            var relativeDir = (attacker.targetTransform.position - aiContext.Position).OnlyXZ();
            var forward = (attacker.targetTransform.position - aiContext.Position).OnlyXZ();
            if (Vector3.Dot(relativeDir, forward) < 0 || distance < minDistance)
            {
                return 0;
            }

            // This works out to minDistance, since (15 + 3) - 15 = 3.
            var range = (maxDistance + minDistance) - (maxDistance * 1);
            // With the defaults (min 3, score 20), distance 3 scores 20, distance 10 scores 13,
            // and distance 25 scores 0.
            return Mathf.Max(0f, score - Mathf.Abs(range - distance));
        }
    }
}
