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
            var context2 = (UnitBaseContext) context;

            // Scores whenever the target is ahead on z; otherwise only when within minDistance
            // along z.
            if (context2.unit.position.z < ((ICanAttack) context2.unit).targetTransform.position.z)
            {
                return score;
            }
            var distance = (context2.unit.position.OnlyZ() - ((ICanAttack) context2.unit).targetTransform.position.OnlyZ()).magnitude;
            return distance < minDistance ? score : 0;
        }
    }
}
