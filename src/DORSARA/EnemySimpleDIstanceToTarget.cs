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
            var context2 = (UnitBaseContext) context;

            // Target ahead on z scores fully; a unit past the target scores only when within
            // minDistance along z.
            if (context2.unit.position.z < ((ICanAttack) context2.unit).targetTransform.position.z)
            {
                return score;
            }

            var distance = (context2.unit.position.OnlyZ() - ((ICanAttack) context2.unit).targetTransform.position.OnlyZ()).magnitude;
            return distance < minDistance ? score : 0;
        }

        [ApexSerializationAttribute]
        [FriendlyNameAttribute("Minimum Distance", "If player is behoynd this distance score 0")]
        public float minDistance = 1;
    }
}
