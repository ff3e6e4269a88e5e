/*
 * Scores when the unit, cast to ICanEvade, reports that a forward roll can be made.
 * EnemyBossContextProvider always allows the roll.
 */
using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
    public sealed class EnemyCanEvadeForward : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            var aiContext = (UnitBaseContext) context;
            var evader = (ICanEvade) aiContext.unit;
            if (evader.CheckIfForwardRollCanBeMade())
            {
                return score;
            }

            return 0;
        }
    }
}
