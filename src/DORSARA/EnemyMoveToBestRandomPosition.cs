/*
 * Apex AI action that sends the unit to whichever of the context's sampled positions its attached
 * option scorers rate highest.
 */
using Apex.AI;
using Apex.AI.Components;
using Apex.AI.Visualization;
using Apex.Serialization;
using DORSARA.Helpers;
using UnityEngine;

namespace DORSARA
{
    public class EnemyMoveToBestRandomPosition : ActionWithOptions<Vector3>
    {
        public override void Execute(IAIContext context)
        {
            UnitBaseContext aiContext = (UnitBaseContext)context;
            var best = GetBest(context, aiContext.sampledPositions);
            
            // Skips a pick that equals the origin, and skips any pick while the agent's speed
            // exceeds 0.1, which leaves the current destination in place.
            if (best.sqrMagnitude == 0f || aiContext.navMeshAgent.velocity.magnitude > 0.1f)
                return;
            ((IHasMovement)aiContext.unit).MoveToPosition(best);
        }
    }
}
