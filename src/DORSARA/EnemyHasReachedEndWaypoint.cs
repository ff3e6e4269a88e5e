/*
 * Gives the full score once the unit, cast to IHasWaypoint, reports that it has reached its end
 * waypoints, and 0 otherwise.
 */
using Apex.AI;
using Apex.Serialization;

namespace DORSARA
{
    public class EnemyHasReachedEndWaypoint : ContextualScorerBase
    {
        public override float Score(IAIContext context)
        {
            var aiContext = (UnitBaseContext) context;

            var waypointObject = (IHasWaypoint) aiContext.unit;
            if (waypointObject.HasReachedEndWaypoints)
                return score;
            return 0;
        }
    }
}
