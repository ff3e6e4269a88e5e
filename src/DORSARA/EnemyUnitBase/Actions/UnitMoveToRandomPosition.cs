/*
 * Moves the enemy to the best-scored entry of the context's sampledPositions. It skips the move
 * when the pick is the zero vector or the agent still moves faster than 0.1.
 */
using Apex;
using Apex.AI;
using UnityEngine;

namespace DORSARA.EnemyUnitBase.Actions
{
    public class UnitMoveToRandomPosition : ActionWithOptions<Vector3>
    {
        public override void Execute(IAIContext context)

        {
            var enemy = (EnemyUnitContext) context;
            var bestPosition = GetBest(context, enemy.sampledPositions);

            if (bestPosition.sqrMagnitude == 0 ||
                enemy.navMeshAgent.velocity.magnitude > 0.1f)
                return;

            enemy.unit.MoveToPosition(bestPosition);
        }
    }
}
