/*
 * Gives the full score when the unit, cast to ICanAttack, reports a clear line on the obstacle
 * layer to its target, and 0 otherwise.
 */
using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
    public class EnemyCanSeeTarget : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            var aiContext = (UnitBaseContext) context;

            var attacker = (ICanAttack) aiContext.unit;
            if (attacker.CanSeeTarget())
            {
                return score;
            }

            return 0;
        }
    }
}
