/*
 * Walks the enemy along its waypoint patrol. Once the current path is finished and the patrol
 * cooldown is done, it resamples points near a waypoint and moves to the best-scored one.
 */
using Apex;
using Apex.AI;
using UnityEngine;

namespace DORSARA.EnemyUnitBase.Actions
{
    public class UnitPatrol : ActionWithOptions<Vector3>
    {
        public override void Execute(IAIContext context)
        {
            var enemy = (EnemyUnitContext) context;
            
            if (!enemy.unit.HasReachedEndPath())
                return;
            
            if (!enemy.unit.IsPatrolCoolDownDone)
                return;
            
            // SamplePatrolPoints also advances the waypoint index and restarts the cooldown, so it
            // runs only after both checks above have passed.
            enemy.unit.SamplePatrolPoints();
            var bestPosition = GetBest(context, enemy.unit.patrolSampledPositions);
            if (bestPosition.sqrMagnitude == 0 ||
                enemy.navMeshAgent.velocity.magnitude > 0.1f)
                return;

            enemy.unit.MoveToPosition(bestPosition);
        }
    }
}
