/*
 * Apex action that refills the context's sampledPositions with navmesh points on a square grid
 * centred on the enemy, for option actions such as UniteMoveToBestPosition to score.
 */
using Apex.AI;
using Apex.Serialization;
using UnityEngine;
using UnityEngine.AI;

namespace DORSARA.EnemyUnitBase.Scanners
{
    public class UnitScanForPositions : ActionBase
    {
        [ApexSerialization, FriendlyName("Sampling Range", "How large a range points are sampled in, in a square with the entity in the center")]
        public float samplingRange = 12.0f;
        
        [ApexSerialization, FriendlyName("Sampling Density", "How much distance there is between individual point samples")]
        public float samplingDensity = 1.5f;
        
        public override void Execute(IAIContext context)
        {
            var enemy = (EnemyUnitContext) context;
            
            enemy.sampledPositions.Clear();

            // With the defaults 12 and 1.5, each axis runs -6, -4.5, … 4.5, which is 8 steps and
            // up to 64 points; the +6 edge is excluded. samplingDensity must be positive, since
            // both loops advance by it.
            float halfRange = samplingRange * 0.5f;
            for (float x = -halfRange; x < halfRange; x += samplingDensity)
            {
                for (float z = -halfRange; z < halfRange; z += samplingDensity)
                {
                    // Grid points are at the unit's height and searched within half the spacing,
                    // so ground well above or below the unit yields nothing.
                    Vector3 point = new Vector3(enemy.unit.position.x + x, enemy.unit.position.y, enemy.unit.position.z + z);
                    NavMeshHit navMeshHit;
                    // The search radius is half the spacing, 0.75 by default, and is filtered by
                    // the agent's area mask; misses add nothing.
                    if (NavMesh.SamplePosition(point, out navMeshHit, samplingDensity * 0.5f, enemy.navMeshAgent.areaMask))
                        enemy.sampledPositions.Add(navMeshHit.position);
                }
            }
        }
    }
}
