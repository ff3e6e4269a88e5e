using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
    public class EnemyCanSeeTarget : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            var context2 = (UnitBaseContext) context;

            var attck = (ICanAttack) context2.unit;
            if (attck.CanSeeTarget())
            {
                return score;
            }

            return 0;
        }
    }
}
