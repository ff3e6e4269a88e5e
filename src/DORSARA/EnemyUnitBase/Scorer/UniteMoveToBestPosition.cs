/*
 * Sends the enemy to the best-scored entry of sampledPositions and treats a zero vector as no
 * move. Unlike the random-move and patrol actions, it does not wait for the agent to slow down.
 */
using Apex;
using Apex.AI;
using Apex.Serialization;
using UnityEngine;

namespace DORSARA.EnemyUnitBase.Scorer
{
    public class UniteMoveToBestPosition : ActionWithOptions<Vector3>
    {
        public override void Execute(IAIContext context)
        {
            var enemy = (EnemyUnitContext) context;

            var bestPosition = GetBest(context, enemy.sampledPositions);
            if (bestPosition.sqrMagnitude == 0)
                return;

            enemy.unit.MoveToPosition(bestPosition);
        }
    }
}
