/*
 * Refills the context's SampledPositions with navmesh points on a square grid centred on the
 * enemy, for option scorers to rate. While the enemy is walking in Idle, the previous samples are
 * kept.
 */
using UnityEngine;
using Apex.AI;
using UnityEngine.AI;
using Apex.Serialization;
using Apex.AI.Components;

namespace DORSARA
{
    public class ScanForPositions : ActionBase
    {
        [FriendlyName("Sampling Range", "How large a range points are sampled in, in a square with the entity in the center")]
        [ApexSerialization()]
        public float samplingRange = 12.0f;
        [ApexSerialization()]
        [FriendlyName("Sampling Density", "How much distance there is between individual point samples")]
        public float samplingDensity = 1.5f;

        public override void Execute(IAIContext context)
        {
            BasicContext myContext = (BasicContext)context;
            BasicContextProvider enemy = myContext.Enemy;
            if (myContext.Enemy.IsWalking && enemy.EnemyState == BasicContextProvider.State.Idle)
            {
                return;
            }
            myContext.SampledPositions.Clear();
            float halfRange = samplingRange * 0.5f;


            // The loops run from -half up to but not including +half: range 12 and density 1.5
            // give x and z values from -6 to 4.5, 8 each, so 64 samples.
            for (float x = -halfRange; x < halfRange; x += samplingDensity)
            {
                for (float z = -halfRange; z < halfRange; z += samplingDensity)
                {
                    Vector3 offsetPoint = new Vector3(enemy.Position.x + x, enemy.Position.y, enemy.Position.z + z);
                    NavMeshHit hit;

                    // Points are sampled at the enemy's height, so navmesh more than half the
                    // density away, 0.75 m by default, is missed. Only the agent's own areas count.
                    if (NavMesh.SamplePosition(offsetPoint, out hit, samplingDensity * 0.5f, enemy.navMeshAgent.areaMask))
                    {
                        // The nearest navmesh point is stored, not the grid point, so near navmesh
                        // edges several samples can land close together.
                        myContext.SampledPositions.Add(hit.position);
                    }
                }
            }
        }       
    }
}
