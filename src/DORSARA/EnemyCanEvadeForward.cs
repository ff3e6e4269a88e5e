using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
    /// <summary>
    /// Gives the full score when the unit reports that a forward roll is possible, otherwise 0.
    /// </summary>
    public sealed class EnemyCanEvadeForward : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            var context2 = (UnitBaseContext) context;
            var attck = (ICanEvade) context2.unit;
            if (attck.CheckIfForwardRollCanBeMade())
            {
                return score;
            }

            return 0;
        }
    }
}
