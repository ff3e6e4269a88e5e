/*
 * Scores by z position relative to the target, using the same test as EnemyIsTargetAhead.
 */
using Apex.AI;
using Apex.Serialization;
using Vector3 = UnityEngine.Vector3;

namespace DORSARA
{
    /// <summary>
    /// Gets the score based on the distance (and more importantly, the direction) of another entity.
    /// </summary>
    public sealed class EnemySimpleDistanceToTarget : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            var aiContext = (UnitBaseContext) context;

            // If the unit's z is below the target's, the score is returned regardless of distance.
            if (aiContext.unit.position.z < ((ICanAttack) aiContext.unit).targetTransform.position.z)
            {
                return score;
            }

            var distance = (aiContext.unit.position.OnlyZ() - ((ICanAttack) aiContext.unit).targetTransform.position.OnlyZ()).magnitude;
            // Past the target, the unit still scores while the magnitude of the OnlyZ difference
            // is under minDistance.
            return distance < minDistance ? score : 0;
        }

        [ApexSerializationAttribute]
        [FriendlyNameAttribute("Minimum Distance", "If player is behoynd this distance score 0")]
        public float minDistance = 1;
    }
}
