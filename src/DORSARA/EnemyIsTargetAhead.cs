/*
 * Scores when the unit's world z is below its target's. Otherwise it scores only while the OnlyZ
 * difference is under minDistance.
 */
using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
    public sealed class EnemyIsTargetAhead : ContextualScorerBase
    {
        [ApexSerializationAttribute]
        [FriendlyNameAttribute("Minimum Distance", "If player is behoynd this distance score 0")]
        public float minDistance = 1;

        public override float Score(IAIContext context)
        {
            var aiContext = (UnitBaseContext) context;

            // Example: with the unit at z 4 and the target at z 6, this branch returns the score.
            if (aiContext.unit.position.z < ((ICanAttack) aiContext.unit).targetTransform.position.z)
            {
                return score;
            }
            var distance = (aiContext.unit.position.OnlyZ() - ((ICanAttack) aiContext.unit).targetTransform.position.OnlyZ()).magnitude;
            return distance < minDistance ? score : 0;
        }
    }
}
