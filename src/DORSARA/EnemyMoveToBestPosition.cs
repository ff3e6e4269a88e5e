/*
 * Apex AI action that lets its option scorers pick the highest-scoring position from the context's
 * sampled positions and sends the unit there.
 */
using Apex.AI;
using Apex.AI.Components;
using Apex.AI.Visualization;
using Apex.Serialization;
using DORSARA.Helpers;
using UnityEngine;

namespace DORSARA
{
    public class EnemyMoveToBestPosition : ActionWithOptions<Vector3>
    {
        public override void Execute(IAIContext context)
        {
            UnitBaseContext aiContext = (UnitBaseContext)context;
            var best = GetBest(context, aiContext.sampledPositions);
            
            // A result of exactly the origin is skipped, and so is any pick made while the agent
            // moves faster than 0.1 units per second, so no new destination is set mid-move.
            if (best.sqrMagnitude == 0f || aiContext.navMeshAgent.velocity.magnitude > 0.1f)
                return;
            ((IHasMovement)aiContext.unit).MoveToPosition(best);
        }
    }
}
