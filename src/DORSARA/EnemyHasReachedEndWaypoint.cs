using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
    public class EnemyHasReachedEndWaypoint : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            var context2 = (UnitBaseContext) context;

            var waypointObject = (IHasWaypoint) context2.unit;
            if (waypointObject.HasReachedEndWaypoints)
                return score;
            return 0;
        }
    }
}
