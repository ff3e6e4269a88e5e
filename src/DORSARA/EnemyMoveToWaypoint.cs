/*
 * Apex AI action that pops the next waypoint off the unit's queue and sends the unit toward it,
 * flagging the route as finished once the queue is empty.
 */
using Apex.AI;
using Apex.AI.Components;
using Apex.AI.Visualization;
using Apex.Serialization;
using DORSARA.Helpers;
using UnityEngine;

namespace DORSARA
{
    public sealed class EnemyMoveToWaypoint : ActionBase
    {
        public override void Execute(IAIContext context)
        {
            UnitBaseContext aiContext = (UnitBaseContext)context;
            IUnit owner = aiContext.unit;

            // Counts the context's waypoints but dequeues from the unit's, so the two must be the
            // same queue for this check to protect the Dequeue below.
            if (aiContext.waypoints.Count == 0)
            {
                if (!((IHasWaypoint)owner).HasReachedEndWaypoints)
                {
                    ((IHasWaypoint)owner).HasReachedEndWaypoints = true;
                }
                return;
            }

            ((IHasMovement)owner).MoveToPosition(((IHasWaypoint)owner).waypoints.Dequeue().position);
        }
    }
}
